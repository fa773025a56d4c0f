/*
 * A dice ability that, when its die is consumed by destruction, starts a true effect of the parsed
 * amount on the die's owner. Every consume type is allowed to go ahead. The effect is started but
 * not awaited.
 */
using UniRx;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Dice;
using RensaNix.SyreTia.Role;

namespace RensaNix.SyreTia.Battle.Ability.Dice
{
    /// <summary>
    /// 销毁时，修改自身血量 n
    /// </summary>
    public class ModifySelfHpBeenDestroy : BaseDiceAbility
    {
        /// <summary>
        /// Amount given to TakeTrueEffect on the owner, truncated from the float parameter; its
        /// sign is taken from the data as is.
        /// </summary>
        private int _effect;

        private DiceAbilityType _type = DiceAbilityType.ModifySelfHpBeenDestroy;

        public ModifySelfHpBeenDestroy()
        {
        }

        public override DiceAbilityType Type => _type;

        public override bool HasAnimation { get; protected set; }

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(1);

            _effect = (int)parameters[0];
        }

        public override bool DetermineDiceConsume(RoleEntity role, DiceEntity diceEntity,
            DiceEntity.DiceConsumeType type)
        {
            // Only destruction triggers the effect; other consume types change nothing.
            if (type == DiceEntity.DiceConsumeType.Destroy)
            {
                // ToYieldInstruction subscribes immediately under UniRx, so the effect starts
                // although the instruction is dropped.
                CastParseEffect(null, () => { _diceEntity.Owner.TakeTrueEffect(_effect); }).ToYieldInstruction();
            }

            // Always allows the consume, whatever its type.
            return true;
        }

        public override string Desc => ConstructDesc(ToAbsInt(_effect));

        public override string CompareInfo<T>(T other, CompareType type)
        {
            return ConstructDesc(CompareAbsInt(type, _effect, (other as ModifySelfHpBeenDestroy)._effect));
        }
    }
}
