using TMPro;
using UnityEngine;
using RensaNix.SyreTia.Utility;

namespace RensaNix.SyreTia.UI
{
    /// <summary>
    /// Card deck of a role: shows how many cards are left and plays the deck effects. The role
    /// panel registers UpdateRepository as the deck's change handler.
    /// </summary>
    public class UITipsCardDeck : UIBaseTips
    {
        private TextMeshProUGUI _textAmount;
        private Animator _animator;
        private Transform _effectRoot;

        public Transform EffectRoot => _effectRoot;

        private void Awake()
        {
            _textAmount = transform.RecursiveFind("Amount").GetComponent<TextMeshProUGUI>();
            _animator = GetComponent<Animator>();
            _effectRoot = transform.RecursiveFind("Effect");
        }

        protected override string[] GetTipsInfos()
        {
            return new[] { I2.Loc.ScriptLocalization.CodeText_BattleTips.CardDeck_Desc };
        }

        /// <summary>
        /// Deck change handler. Equal counts mean the deck was rebuilt or a listener is syncing, so
        /// only the number changes; a real change also plays Reduce or Increase from the start.
        /// </summary>
        public void UpdateRepository(int beforeCount, int afterCount)
        {
            if (afterCount < beforeCount)
            {
                _animator.Play("Reduce", -1, 0);
            }
            else if (afterCount > beforeCount)
            {
                _animator.Play("Increase", -1, 0);
            }

            _textAmount.text = afterCount.ToString();
        }

        /// <summary>
        /// Played for each draw from an empty deck, when the role takes fatigue damage.
        /// </summary>
        public void TriggerDrawCardEffect()
        {
            _animator.Play("DrawCard", -1, 0);
        }
    }
}
