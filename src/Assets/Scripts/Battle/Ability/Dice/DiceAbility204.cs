/*
 * Locks the dice it is bound to for a set number of rounds, then returns it to the owner's Normal
 * ability. The counter starts at the round parameter on creation and drops by one at each
 * round-end clear.
 */
using System.Linq;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Dice;
using RensaNix.SyreTia.Role;

namespace RensaNix.SyreTia.Assets.Scripts.Battle.Ability.Dice
{
    public class DiceAbility204 : BaseDiceAbility
    {
        public override DiceAbilityType Type => DiceAbilityType.DiceAbility204;

        private int _round;
        private int _counter;

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(1);
            _round = (int) parameters[0];
        }

        public override void OnCreate()
        {
            _counter = _round;
        }

        protected override void OnBindDiceEntity()
        {
            _diceEntity.CanUse = false;
        }

        public override void OnRoundEndClear()
        {
            _counter--;
            // Equality check, so with _round 2 the dice unlocks at the second round end.
            if (_counter == 0)
            {
                _diceEntity.CanUse = true;
                // First throws if the owner has no Normal dice ability.
                DiceAbility normal = Owner.RoleState.DiceAbilities.First(dice => dice.Type == DiceAbilityType.Normal);
                _diceEntity.ChangeAbility(normal);
                Owner.UpdateHandDicesUI(true, true);
            }
        }

        /// <summary>
        /// Shows the rounds still left, while Desc shows the configured total.
        /// </summary>
        public override string RuntimeDesc =>
            ConstructDesc(_counter);

        public override string Desc =>
            ConstructDesc(_round);

        public override string CompareInfo<T>(T other, CompareType type)
        {
            var diceAbility204 = other as DiceAbility204;
            return ConstructDesc(CompareInt(type, _round, diceAbility204._round));
        }
    }
}
