using UnityEngine;
using TMPro;
using RensaNix.SyreTia.Role;
using RensaNix.SyreTia.Utility;

namespace RensaNix.SyreTia.UI.Widget
{
    /// <summary>
    /// Defense tip of a role panel: shows by how much a defending role cuts the damage it takes,
    /// and follows the role's DefenseDamageTaken attribute.
    /// </summary>
    public class UITipsDefense : UIBaseTips
    {
        private TextMeshProUGUI _text;
        private RoleEntity _role;

        private void Awake()
        {
            _text = transform.RecursiveFind("Defense").GetComponent<TextMeshProUGUI>();
        }

        protected override string[] GetTipsInfos()
        {
            return new[] { I2.Loc.ScriptLocalization.CodeText_BattleTips.Defense_Desc };
        }

        /// <summary>
        /// The panel binds again for every role it shows and never unbinds, so the listener on the
        /// previous role is removed here first.
        /// </summary>
        public void BindRole(RoleEntity roleEntity)
        {
            if (_role != null)
            {
                _role.RoleState.GetAttribute(AttributeName.DefenseDamageTaken).RemoveListener(HandleDefenseChange);
            }

            _role = roleEntity;
            // The listener is called at once with the current value, so the text is set here too.
            _role.RoleState.GetAttribute(AttributeName.DefenseDamageTaken).AddListener(HandleDefenseChange, true);
        }

        private void HandleDefenseChange(object sender, AttributeChangeEventArgs args)
        {
            // The value is a negative fraction of the damage taken, e.g. -0.25 shows as 25%.
            _text.text = args.CurrentValue.ToAbsPercent();
        }
    }
}
