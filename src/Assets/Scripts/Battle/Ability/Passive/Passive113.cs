/*
 * Each time a card is recycled into the owner's deck, plays the cast animation and applies a true
 * effect of the configured flat amount to the owner.
 */
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Ability.Passive;
using RensaNix.SyreTia.Dice;

namespace RensaNix.SyreTia.Assets.Scripts.Battle.Ability.Passive
{
    // 18.每当丢弃一张卡牌时，使玩家恢复X点生命值（玩家专属）
    // 参数1 -> X点生命值
    // 例子：2
    public class Passive113 : BasePassiveAbility
    {
        private int _hp;

        public override PassiveAbilityType Type => PassiveAbilityType.Passive113;

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(1);
            // Truncated from the parameter, so 2.5 becomes 2.
            _hp = (int)parameters[0];
        }

        protected override void OnDeckRecycleCard(DiceEntity diceEntity)
        {
            PlayCastAnimation();
            // Applied once per recycled card, so three recycles with 2 apply 2 three times;
            // diceEntity itself is not read.
            Owner.TakeTrueEffect(_hp);
        }
        #region 文本模板

        public override string Description => ConstructDesc(
            ToAbsInt(_hp));

        public override string CompareDesc(BasePassiveAbility other, CompareType type)
        {
            var o = other as Passive113;
            return ConstructDesc(
                                 CompareAbsInt(type, _hp, o._hp));
        }

        #endregion
    }
}
