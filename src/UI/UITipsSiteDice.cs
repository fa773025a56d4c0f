using RensaNix.SyreTia.Role;

namespace RensaNix.SyreTia.UI
{
    /// <summary>
    /// Long-press tips of a site dice slot: its point range, ability description and vocabularies.
    /// The slot binds itself here; the show bar sets the role whose site the slot belongs to.
    /// </summary>
    public class UITipsSiteDice : UIBaseTips
    {
        private UISiteDiceInfo _uiSiteDiceInfo;

        /// <summary>
        /// Owner of the site. The popup opens towards the middle of the screen: upwards for the
        /// player's dice and downwards for the enemy's.
        /// </summary>
        public RoleEntity Role { get; set; }

        protected override UIFormBattle.TipsType _TipsType
        {
            get { return UIFormBattle.TipsType.Dice; }
        }

        protected override UIFormBattle.PopupDir _PopupDir
        {
            get
            {
                return Role != null && Role.RoleState.IsPlayer
                    ? UIFormBattle.PopupDir.Up
                    : UIFormBattle.PopupDir.Down;
            }
        }

        public void BindSiteDiceInfo(UISiteDiceInfo uiSiteDiceInfo)
        {
            _uiSiteDiceInfo = uiSiteDiceInfo;
        }

        /// <summary>
        /// Nothing is shown while disabled, or while the slot is hidden or holds no dice.
        /// </summary>
        public override void OnLongPressBegin()
        {
            if (!enabled || _uiSiteDiceInfo == null || _uiSiteDiceInfo.DiceEntity == null ||
                !_uiSiteDiceInfo.IsVisible())
            {
                return;
            }

            base.OnLongPressBegin();
        }

        protected override string[] GetTipsInfos()
        {
            return _uiSiteDiceInfo.DiceEntity.DiceAbility.RuntimeAbility.GetFullDescriptions();
        }
    }
}
