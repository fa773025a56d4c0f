/*
 * Freezes the owner for a set number of rounds when armor drops to zero or below, then grants
 * armor once the freeze counter runs out. _effectCounter acts as the state shared by the attribute
 * handler and the round-end hook.
 */
namespace RensaNix.SyreTia.Battle.Ability.Passive
{
    using System;
    using System.Collections;
    using UniRx;
    using RensaNix.SyreTia.Ability;
    using RensaNix.SyreTia.Ability.Passive;
    using RensaNix.SyreTia.Role;

    public class Passive53 : BasePassiveAbility
    {
        private int _roundCount;
        private int _armorAdd;
        /// <summary>
        /// -1 means idle and ready to trigger. A positive value counts the round ends left until
        /// the armor grant.
        /// </summary>
        private int _effectCounter;

        private AttributeName[] _focusedAttributes = new AttributeName[] {
            AttributeName.Armor
        };

        public override PassiveAbilityType Type => PassiveAbilityType.Passive53;

        protected override AttributeName[] FocusedAttributes => _focusedAttributes;

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(2);
            _roundCount = (int)parameters[0];
            _armorAdd = (int)parameters[1];
        }

        protected override void OnBattleStart()
        {
            _effectCounter = -1;
        }

        protected override void HandleAttributeChange(object sender, AttributeChangeEventArgs args)
        {
            // While a countdown is running, further drops to zero are ignored.
            if (args.CurrentValue <= 0f && _effectCounter < 0)
            {
                // With _roundCount = 2, Freeze is added with 2. The counter then goes to 1 and
                // then to 0 over two round ends, which grants the armor and resets it to -1.
                _effectCounter = _roundCount;
                Owner.Status.AddStatus(StatusName.Freeze, _effectCounter);
                CastParseEffect().ToYieldInstruction();
            }
        }

        protected override IEnumerator OnRoundEnd()
        {
            // If _roundCount is 0, the counter stays at 0, so it is never decremented or reset. No
            // armor is granted and the handler cannot trigger again this battle.
            if (_effectCounter > 0)
            {
                _effectCounter--;
                if (_effectCounter == 0)
                {
                    _effectCounter = -1;
                    Owner.GainArmor(_armorAdd);
                }
            }
            yield break;
        }

        public override string Description => ConstructDesc(_roundCount, _armorAdd);
    }
}
