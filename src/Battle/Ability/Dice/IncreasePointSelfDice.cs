/*
 * A dice ability that, once its die is tossed, keeps a point bonus on that die equal to the
 * owner's TotalDice times the parsed step. It subscribes to the owner's dice-change event and
 * recomputes the bonus on every change. It reuses one modifier object that it creates on first
 * use. OnDestroy drops the modifier reference and unsubscribes.
 */
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Dice;
using RensaNix.SyreTia.Role;

namespace RensaNix.SyreTia.Battle.Ability.Dice
{
    /// <summary>
    /// 上场的骰子存在的情况下，每颗骰子点数 +n
    /// </summary>
    public class IncreasePointSelfDice : BaseDiceAbility
    {
        /// <summary>
        /// Bonus per counted die, truncated from the float parameter.
        /// </summary>
        private int _pointUpEachDice;

        private DiceAbilityType _type = DiceAbilityType.IncreasePointSelfDice;

        /// <summary>
        /// Created once and kept on the die; later updates change its Point instead of adding new
        /// modifiers.
        /// </summary>
        private DiceEntity.PointModifier _pointModifier;

        public IncreasePointSelfDice()
        {
        }

        public override DiceAbilityType Type => _type;

        public override bool HasAnimation { get; protected set; }

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(1);

            _pointUpEachDice = (int)parameters[0];
        }

        public override void AfterDiceToss(RoleEntity role, DiceEntity diceEntity)
        {
            // From now on every change in the owner's dice recomputes the bonus.
            _diceEntity.Owner.DicesChangeListener += HandleDicesChange;
            // Computes the bonus at once, so it is correct before the first change event.
            UpdateAddPoint();
        }

        private void HandleDicesChange(object sender, int i)
        {
            UpdateAddPoint();
        }

        private void UpdateAddPoint()
        {
            // 如果 modifier 没有被添加到这个骰子身上就添加上去
            if (_pointModifier == null)
            {
                // Happens only on the first update after construction or after OnDestroy cleared
                // the field.
                _pointModifier = new DiceEntity.PointModifier();
                _diceEntity.AddPointModifier(_pointModifier);
            }

            // 更新骰子身上的加成
            _pointModifier.Point = _diceEntity.Owner.TotalDice * _pointUpEachDice;
        }

        public override void OnDestroy()
        {
            // Clearing the reference means a later UpdateAddPoint would create and add a fresh
            // modifier.
            _pointModifier = null;
            // Unsubscribes the same handler added in AfterDiceToss, so the destroyed die stops
            // reacting to dice changes.
            _diceEntity.Owner.DicesChangeListener -= HandleDicesChange;
        }

        public override string Desc => ConstructDesc(ToAbsInt(_pointUpEachDice));

        public override string CompareInfo<T>(T other, CompareType type)
        {
            return ConstructDesc(CompareAbsInt(type, _pointUpEachDice, (other as IncreasePointSelfDice)._pointUpEachDice));
        }
    }
}
