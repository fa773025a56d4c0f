/*
 * Once the owner's armor drops to zero or below, this raises the owner's physical damage taken for
 * a number of rounds. It counts those rounds down on the passive's tip number and grants armor
 * when the count ends. _effectCounter is -1 while idle and holds the rounds left while active, so
 * another armor break cannot trigger it again until the armor has been granted.
 */
using System.Collections;
using UniRx;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Ability.Passive;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.Role;

namespace RensaNix.SyreTia.Battle.Ability.Passive
{
    public class Passive56 : BasePassiveAbility
    {
        private int _roundCount;
        private float _increasePercent;
        private int _armorAdd;

        /// <summary>
        /// -1 means idle, and a positive value is the number of rounds left before the armor is
        /// granted.
        /// </summary>
        private int _effectCounter;

        public override PassiveAbilityType Type => PassiveAbilityType.Passive56;

        protected override AttributeName[] FocusedAttributes => _focusedAttributes;

        private readonly AttributeName[] _focusedAttributes =
        {
            AttributeName.Armor
        };

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(3);
            _roundCount = (int)parameters[0];
            _increasePercent = parameters[1];
            _armorAdd = (int)parameters[2];
        }

        protected override void OnBattleStart()
        {
            _effectCounter = -1;
        }

        private void RefreshNum()
        {
            UITipsPassiveAbility.SetNumTips(_effectCounter);
        }

        protected override void HandleAttributeChange(object sender, AttributeChangeEventArgs args)
        {
            // This only acts while idle, so any further attribute changes during an active
            // countdown are ignored.
            if (args.CurrentValue <= 0 && _effectCounter < 0)
            {
                _effectCounter = _roundCount;

                RefreshNum();

                UITipsPassiveAbility.ShowNumTips(true);

                var attribute = Owner.RoleState.GetAttribute(AttributeName.PhysicalDamageTaken);
                var modifier = new AttributeModifier(0, _increasePercent, _roundCount);
                attribute.AddModifier(ModifierType.Round, modifier);

                // Converting to a yield instruction starts the effect without waiting for it,
                // because this handler is not a coroutine.
                CastParseEffect().ToYieldInstruction();
                PlayCastAnimation();
            }
        }

        protected override IEnumerator OnRoundEnd()
        {
            if (_effectCounter > 0)
            {
                // With _roundCount 2, the counter goes from 2 to 1 at one round end and from 1 to
                // 0 at the next. Reaching 0 hides the tip, resets the counter to -1 and grants
                // _armorAdd.
                _effectCounter--;
                RefreshNum();
                if (_effectCounter == 0)
                {
                    UITipsPassiveAbility.ShowNumTips(false);
                    _effectCounter = -1;
                    Owner.GainArmor(_armorAdd);
                }
            }

            yield break;
        }

        public override string Description => ConstructDesc(_roundCount, ToAbsPercent(_increasePercent), _armorAdd);
    }
}
