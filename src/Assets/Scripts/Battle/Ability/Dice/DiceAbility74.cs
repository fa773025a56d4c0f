/*
 * When the die carrying this ability is destroyed, it applies ModifyAttack with _attack to the
 * enemy and plays its effect. Other consume types do nothing. ParseParameters must supply the
 * single _attack value first.
 */
using UniRx;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Ability.Passive;
using RensaNix.SyreTia.Dice;

namespace RensaNix.SyreTia.Assets.Scripts.Battle.Ability.Dice
{
    public class DiceAbility74 : BaseDiceAbility
    {
        private int _attack;

        public override DiceAbilityType Type { get { return DiceAbilityType.DiceAbility74; } }

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(1);
            // The only parameter is the attack amount; any fraction is dropped.
            _attack = (int)parameters[0];
        }

        public override void AfterDiceConsume(DiceEntity.DiceConsumeType type)
        {
            if (type == DiceEntity.DiceConsumeType.Destroy)
            {
                // Modifier.Persistent is passed as-is; its meaning is set by ModifyAttack.
                Owner.Enemy.ModifyAttack(_attack, Modifier.Persistent);
                // The effect is started without being awaited, since this method is synchronous
                // and the instruction is discarded.
                CastParseEffect().ToYieldInstruction();
            }
        }

        public override string Desc => ConstructDesc(ToAbsInt(_attack));

        /// <summary>
        /// Compares this ability's _attack with the other's, using the given compare type.
        /// </summary>
        public override string CompareInfo<T>(T other, CompareType type)
        {
            var o = other as DiceAbility74;
            return ConstructDesc(CompareAbsInt(type, _attack, o._attack));
        }
    }
}
