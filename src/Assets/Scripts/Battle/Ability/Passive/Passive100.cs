/*
 * Lets the owner strike back when its Armor rises. FocusedAttributes names Armor, and
 * HandleAttributeChange reacts to a positive change. Each such change rolls once against a
 * probability and, if the roll succeeds, plays the cast animation and deals fixed physical damage
 * to the enemy through the parse-effect callback.
 */
using UniRx;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Ability.Passive;
using RensaNix.SyreTia.Role;
using RensaNix.SyreTia.Utility;

namespace RensaNix.SyreTia.Assets.Scripts.Battle.Ability.Passive
{
    /// <summary>
    /// 被動能力100：　防禦成長時 X％ 發動｜大 X 點傷害給對方｜百分比：１％　根據被動6的變動而改變
    /// </summary>
    public class Passive100 : BasePassiveAbility
    {
        /// <summary>
        /// Trigger chance from the first parameter. The roll succeeds when ZzRandom.Value is at
        /// most this value.
        /// </summary>
        private float _prob;
        private int   _damage;

        public override PassiveAbilityType Type => PassiveAbilityType.Passive100;

        protected override AttributeName[] FocusedAttributes
        {
            get
            {
                return new[]
                    {AttributeName.Armor};
            }
        }

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);

            CheckParameters(2);

            _prob   = parameters[0];
            _damage = (int) parameters[1];
        }

        protected override void HandleAttributeChange(object sender, AttributeChangeEventArgs args)
        {
            // The difference is truncated before it is tested. A change from 10.0 to 10.6 gives 0
            // and no roll, while a drop gives a negative value and is ignored.
            var delta = (int) (args.CurrentValue - args.LastValue);
            if (delta > 0)
            {
                var roll = ZzRandom.Value;
                if (roll <= _prob)
                {
                    PlayCastAnimation();

                    // The damage runs in the effect callback, and the yield instruction is not
                    // kept or queued here.
                    CastParseEffect(null,
                        () => { Owner.CastPhysicalEffect(Owner.Enemy, _damage); }).ToYieldInstruction();
                }
            }
        }

        public override string Description => ConstructDesc(ToAbsPercent(_prob), ToAbsInt(_damage));

        public override string CompareDesc(BasePassiveAbility other, BaseAbility.CompareType type)
        {
            var ability = other as Passive100;

            return ConstructDesc(
                CompareAbsPercent(type, _prob, ability._prob),
                CompareAbsInt(type, _damage, ability._damage));
        }
    }
}
