// Stand-in for DOTween's DOFade shortcuts on an Image and a TextMeshProUGUI, written from the game's use: the
// colour's alpha goes from its value when the tween starts to the end value; the other channels are left alone.
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class DOTweenModuleUI
    {
        public static Tweener DOFade(this Image target, float endValue, float duration)
        {
            return DOTween.To(() => target.color.a, alpha =>
            {
                Color color = target.color;
                color.a = alpha;
                target.color = color;
            }, endValue, duration).SetTarget(target);
        }
    }

    public static class ShortcutExtensionsTMPText
    {
        public static Tweener DOFade(this TextMeshProUGUI target, float endValue, float duration)
        {
            return DOTween.To(() => target.color.a, alpha =>
            {
                Color color = target.color;
                color.a = alpha;
                target.color = color;
            }, endValue, duration).SetTarget(target);
        }
    }
}
