/*
 * Gives its die a chance to escape destruction, limited to a set number of uses. OnCreate copies
 * _usage into _counter, and each blocked destroy uses one up. On the last use the die switches to
 * the owner's Normal ability and the hand UI is refreshed. RuntimeDesc shows the remaining uses,
 * while Desc shows the configured total.
 */
using System;
using System.Linq;
using RensaNix.SyreTia.Battle;
using RensaNix.SyreTia.Dice;
using RensaNix.SyreTia.Role;
using RensaNix.SyreTia.Utility;
using RensaNix.SyreTia.Ability;

namespace RensaNix.SyreTia.Battle.Ability.Dice
{
    public class DontDestroy : BaseDiceAbility
    {
        private float _prob;

        private int _usage;

        /// <summary>
        /// Remaining uses; reset from _usage in OnCreate, so it is 0 until OnCreate runs.
        /// </summary>
        private int _counter;

        public override DiceAbilityType Type { get { return DiceAbilityType.DontDestroy; } }

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(2);

            _prob = parameters[0];
            _usage = (int)parameters[1];
        }

        public override void OnCreate()
        {
            _counter = _usage;
        }

        public override bool DetermineDiceConsume(RoleEntity role, DiceEntity diceEntity, DiceEntity.DiceConsumeType type)
        {
            // Short-circuiting means the random roll happens only for a destroy while uses remain.
            // With _usage 2, the first two successful rolls each block a destroy; any later
            // destroy goes through.
            if (_counter > 0 && type == DiceEntity.DiceConsumeType.Destroy && ZzRandom.Value <= _prob)
            {
                _counter--;
                if (_counter == 0)
                {
                    // The owner must hold a Normal dice ability, or First throws.
                    var normalAbility = Owner.RoleState.DiceAbilities.First(dice => dice.Type == DiceAbilityType.Normal);
                    _diceEntity.ChangeAbility(normalAbility);
                    Owner.UpdateHandDicesUI(true, true);


                }
                // Returning false is the result only for a blocked destroy, even on the last use;
                // every other path returns true.
                return false;
            }

            return true;
        }


        public override string RuntimeDesc => ConstructDesc(ToAbsPercent(_prob), _counter);

        public override string Desc => ConstructDesc(ToAbsPercent(_prob), _usage);

        /// <summary>
        /// Compares both the probability and the usage count with the other ability's values.
        /// </summary>
        public override string CompareInfo<T>(T other, CompareType type)
        {

            var o = other as DontDestroy;
            return ConstructDesc(CompareAbsPercent(type, _prob, o._prob), CompareInt(type, _usage, o._usage));

        }
    }

}
