using UnityEngine;
using TMPro;
using RensaNix.SyreTia.Role;
using RensaNix.SyreTia.Utility;

namespace RensaNix.SyreTia.UI.Widget
{
    /// <summary>
    /// Attack tip of a role panel. The panel registers HandleAttackChange on the role's attack
    /// attribute; the number shown is the unclamped true value.
    /// </summary>
    public class UITipsAttack : UIBaseTips
    {
        private TextMeshProUGUI _text;
        private Animator _animator;

        private void Awake()
        {
            _text = transform.RecursiveFind("Attack").GetComponent<TextMeshProUGUI>();
            _animator = GetComponent<Animator>();
        }

        protected override string[] GetTipsInfos()
        {
            return new[] { I2.Loc.ScriptLocalization.CodeText_BattleTips.Attack_Desc };
        }

        public void SetAttackText(int attack)
        {
            _text.text = attack.ToString();
        }

        /// <summary>
        /// A rise plays Increase and a drop plays Reduce, each restarted from time 0; an unchanged
        /// value, as sent when the listener is added, only sets the text.
        /// </summary>
        public void HandleAttackChange(object sender, AttributeChangeEventArgs args)
        {
            if (args.CurrentValue < args.LastValue)
            {
                _animator.Play("Reduce", -1, 0);
            }
            else if (args.CurrentValue > args.LastValue)
            {
                _animator.Play("Increase", -1, 0);
            }

            var attack = (StrengthAttribute)args.Attribute;
            SetAttackText((int)attack.TrueValue);
        }
    }
}
