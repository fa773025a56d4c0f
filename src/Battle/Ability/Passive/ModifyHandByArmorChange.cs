/*
 * Watches the owner's Armor attribute and, on each increase, rolls ZzRandom.Value against a parsed
 * chance. On a roll at or below the chance, it draws a parsed number of dice for the owner and
 * plays the cast animation and effect. The handler is not a coroutine, so the draw is turned into
 * a yield instruction and none of the three is awaited.
 */
using UniRx;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Ability.Passive;
using RensaNix.SyreTia.Role;
using RensaNix.SyreTia.Utility;

namespace RensaNix.SyreTia.Battle.Ability.Passive
{
    /// <summary>
    /// 获得护甲时，有概率抽取指定数量的骰子
    /// </summary>
    public class ModifyHandByArmorChange : BasePassiveAbility
    {
        public override PassiveAbilityType Type => PassiveAbilityType.ModifyHandByArmorChange;

        protected override AttributeName[] FocusedAttributes => _focusedAttributes;

        
        private AttributeName[] _focusedAttributes = new[]
        {
            AttributeName.Armor
        };

        private float _prob;
        private int _diceCount;

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(2);
            _prob = parameters[0];
            _diceCount = (int)parameters[1];
        }

        protected override void HandleAttributeChange(object sender, AttributeChangeEventArgs args)
        {
            // Truncated, so an armor rise under 1 counts as 0 and triggers nothing; drops are
            // ignored as well.
            int diff = (int)(args.CurrentValue - args.LastValue);

            if (diff > 0)
            {
                // Example: with a chance of 0.4, rolls of 0.4 or lower draw and higher rolls do
                // not.
                if (ZzRandom.Value <= _prob)
                {
                    Owner.ReplenishDices(_diceCount, DrawCardType.Ability).ToYieldInstruction();
                    PlayCastAnimation();
                    CastParseEffect().ToYieldInstruction();
                }
            }
        }

        /// <summary>
        /// Both values are shown as absolute values in the description.
        /// </summary>
        public override string Description => ConstructDesc(ToAbsPercent(_prob), ToAbsInt(_diceCount));

        public override string CompareDesc(BasePassiveAbility other, BaseAbility.CompareType type)
        {
            var castedOther = (ModifyHandByArmorChange) other;
            return ConstructDesc(
                CompareAbsPercent(type, _prob, castedOther._prob),
                CompareAbsInt(type, _diceCount, castedOther._diceCount));
        }
    }
}
