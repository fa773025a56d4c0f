/*
 * Whenever the owner's current HP drops, adds a round-scoped flat attack bonus to the owner equal
 * to the configured fraction of its current attack, then plays the cast animation and effect. Each
 * drop adds a separate modifier, so several hits in one round each contribute.
 */
using UniRx;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Ability.Passive;
using RensaNix.SyreTia.Role;

namespace RensaNix.SyreTia.Assets.Scripts.Battle.Ability.Passive
{
    // 13.玩家损失生命时，增加对方1%攻击力，直到回合结束。（可与物理攻击增强相加）（玩家专属）率
    // 参数1 -> 0.01 1%
    // 例子：0.01
    public class Passive109 : BasePassiveAbility
    {
        private float _atkPercent;

        public override PassiveAbilityType Type => PassiveAbilityType.Passive109;

        protected override AttributeName[] FocusedAttributes { get; } = { AttributeName.CurrentHp };

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(1);
            _atkPercent = parameters[0];
        }

        protected override void HandleAttributeChange(object sender, AttributeChangeEventArgs args)
        {
            var diff = args.CurrentValue - args.LastValue;
            // Fires on CurrentHp decreases, as the description speaks of losing HP.
            if (diff < 0)
            {
                var atkAttr = Owner.RoleState.GetAttribute(AttributeName.Attack);
                // Truncated: attack 50 at 0.01 gives 0, so a low attack yields no bonus, while
                // attack 250 gives 2.
                var addCount = (int)(Owner.RoleState.Attack * _atkPercent);
                // The computed amount goes in first, and the modifier is tied to CurrentRound and
                // registered under ModifierType.Round.
                var modifier = new AttributeModifier(addCount, 0f, Modifier.CurrentRound);
                atkAttr.AddModifier(ModifierType.Round, modifier);

                PlayCastAnimation();
                // ToYieldInstruction subscribes at once, so the effect plays without this handler
                // waiting.
                CastParseEffect().ToYieldInstruction();
            }
        }

        #region 文本模板

        public override string Description => ConstructDesc(
            ToAbsPercent(_atkPercent));

        public override string CompareDesc(BasePassiveAbility other, CompareType type)
        {
            var o = (Passive109)other;
            return ConstructDesc(
                                 CompareAbsPercent(type, _atkPercent, o._atkPercent));
        }

        #endregion
    }
}
