/*
 * A dice ability that starts a physical effect of the parsed amount from its owner onto the
 * owner's enemy whenever its die is consumed by destruction. Every consume type is allowed to go
 * ahead. The effect is started but not awaited, so the method returns at once.
 */
using UniRx;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Dice;
using RensaNix.SyreTia.Role;

namespace RensaNix.SyreTia.Battle.Ability.Dice
{
    /// <summary>
    /// 销毁时，对面血量 -n
    /// </summary>
    public class ModifyEnemyHpBeenDestroy : BaseDiceAbility
    {
        /// <summary>
        /// Amount passed to CastPhysicalEffect against the enemy, truncated from the float
        /// parameter.
        /// </summary>
        private int _damage;

        private DiceAbilityType _type = DiceAbilityType.ModifyEnemyHpBeenDestroy;

        public ModifyEnemyHpBeenDestroy()
        {
        }

        public override DiceAbilityType Type => _type;

        public override bool HasAnimation { get; protected set; }

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(1);

            _damage = (int)parameters[0];
        }

        public override bool DetermineDiceConsume(RoleEntity role, DiceEntity diceEntity,
            DiceEntity.DiceConsumeType type)
        {
            // Only the Destroy consume type triggers the effect; other types pass through
            // untouched.
            if (type == DiceEntity.DiceConsumeType.Destroy)
            {
                // With UniRx, ToYieldInstruction subscribes at once, so the effect starts even
                // though the instruction is discarded and never awaited.
                CastParseEffect(null, () => { Owner.CastPhysicalEffect(Owner.Enemy, _damage); }).ToYieldInstruction();
            }

            // Returns true for every consume type, including Destroy.
            return true;
        }

        public override string Desc => ConstructDesc(ToAbsInt(_damage));

        public override string CompareInfo<T>(T other, CompareType type)
        {
            var otherAbility = other as ModifyEnemyHpBeenDestroy;

            return ConstructDesc(CompareAbsInt(type, _damage, otherAbility._damage));
        }
    }
}
