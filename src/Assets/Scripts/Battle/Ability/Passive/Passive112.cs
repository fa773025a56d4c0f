/*
 * Each time a card is recycled into the owner's deck, adds a flat attack modifier of the
 * configured amount to the owner and plays the cast animation. Every recycle adds another
 * modifier.
 */
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Ability.Passive;
using RensaNix.SyreTia.Dice;
using RensaNix.SyreTia.Role;

namespace RensaNix.SyreTia.Assets.Scripts.Battle.Ability.Passive
{
    // 17.每当丢弃一张卡牌时，使玩家于本回合中增加X点攻击力（玩家专属）
    // 参数1 -> 物理攻击增加值
    public class Passive112 : BasePassiveAbility
    {
        private int _atk;

        public override PassiveAbilityType Type => PassiveAbilityType.Passive112;

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(1);
            // Truncated from the parameter, so 2.9 becomes 2.
            _atk = (int)parameters[0];
        }

        protected override void OnDeckRecycleCard(DiceEntity diceEntity)
        {
            var atkAttr = Owner.RoleState.GetAttribute(AttributeName.Attack);
            // Lifetime is Modifier.Persistent while it is registered under ModifierType.Round, so
            // how long it lasts depends on how the attribute treats both.
            var modifier = new AttributeModifier(_atk, 0f, Modifier.Persistent);
            atkAttr.AddModifier(ModifierType.Round, modifier);

            PlayCastAnimation();
        }

        #region 文本模板

        public override string Description => ConstructDesc(
            ToAbsInt(_atk));

        public override string CompareDesc(BasePassiveAbility other, CompareType type)
        {
            var o = (Passive112)other;
            return ConstructDesc(
                                 CompareAbsInt(type, _atk, o._atk));
        }

        #endregion

    }
}
