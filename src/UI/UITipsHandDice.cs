namespace RensaNix.SyreTia.UI
{
    /// <summary>
    /// Long-press tips of a hand dice: its point range, ability description and vocabularies. The
    /// hand dice view binds itself here and turns the tips off while its body is hidden.
    /// </summary>
    public class UITipsHandDice : UIBaseTips
    {
        private UIHandDiceInfo _uiHandDiceInfo;

        protected override UIFormBattle.TipsType _TipsType
        {
            get { return UIFormBattle.TipsType.Dice; }
        }

        protected override UIFormBattle.PopupDir _PopupDir
        {
            get { return UIFormBattle.PopupDir.Auto; }
        }

        public void BindUIDiceInfo(UIHandDiceInfo uiHandDiceInfo)
        {
            _uiHandDiceInfo = uiHandDiceInfo;
        }

        /// <summary>
        /// Nothing is shown while disabled or before a dice is bound to the view.
        /// </summary>
        public override void OnLongPressBegin()
        {
            if (!enabled || _uiHandDiceInfo == null || _uiHandDiceInfo.DiceEntity == null)
            {
                return;
            }

            base.OnLongPressBegin();
        }

        protected override string[] GetTipsInfos()
        {
            return _uiHandDiceInfo.DiceEntity.DiceAbility.RuntimeAbility.GetFullDescriptions();
        }
    }
}
