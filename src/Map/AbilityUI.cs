/*
 * Holds plain public references for one ability's UI: an image, two TextMeshPro texts, an int and
 * a button.
 */
using TMPro;
using UnityEngine.UI;
namespace RensaNix.SyreTia.Map
{

    public class AbilityUI
    {
        public Image        Sprite;
        public TextMeshProUGUI SuccessRatio;
        public int          ratio;
        public TextMeshProUGUI Level;
        public Button       UpLevel;
    }
}
