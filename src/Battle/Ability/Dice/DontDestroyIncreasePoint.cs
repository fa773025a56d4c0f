/*
 * Refuses every destroy of its die. When the die is on site, a destroy also sets its base point to
 * MaxPoint and plays an effect. A destroy elsewhere is still refused, just without that change.
 * All other consume types return true.
 */
using System;
using UniRx;
using RensaNix.SyreTia.Battle;
using RensaNix.SyreTia.Dice;
using RensaNix.SyreTia.Role;
using RensaNix.SyreTia.Utility;
using RensaNix.SyreTia.Ability;

namespace RensaNix.SyreTia.Battle.Ability.Dice
{
    public class DontDestroyIncreasePoint : BaseDiceAbility
    {
        public override DiceAbilityType Type { get { return DiceAbilityType.DontDestroyIncreasePoint; } }

        /// <summary>
        /// Not assigned in this class.
        /// </summary>
        public override bool HasAnimation { get; protected set; }

        public override bool DetermineDiceConsume(RoleEntity role, DiceEntity diceEntity, DiceEntity.DiceConsumeType type)
        {
            if (type == DiceEntity.DiceConsumeType.Destroy && _diceEntity.PositionType == DiceEntity.DicePositionType.Site)
            {
                _diceEntity.SetBasePoint( _diceEntity.MaxPoint,true);
                // The effect is subscribed and left running, since this check must return
                // synchronously.
                CastParseEffect().ToObservable().Subscribe();
            }

            // Only Destroy yields false. For example, a destroy while the die is on site returns
            // false after the point is raised.
            return type != DiceEntity.DiceConsumeType.Destroy;
        }
    }
}
