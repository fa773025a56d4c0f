/*
 * When the owner lands a critical hit, rolls once against the configured chance. On success it
 * plays the cast effect and applies a true effect equal to the owner's current attack to the
 * owner.
 */
using UniRx;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Ability.Passive;
using RensaNix.SyreTia.Utility;

namespace RensaNix.SyreTia.Assets.Scripts.Battle.Ability.Passive
{
    // 19.每当你打出暴击时，有X%的概率恢复等同于攻击力的生命值（玩家专属）
    // 参数1 -> 概率
	// 例子：0.25
    public class Passive114 : BasePassiveAbility
    {
        private float _prob;

        public override PassiveAbilityType Type => PassiveAbilityType.Passive114;

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(1);
            _prob = parameters[0];
        }

        protected override void OnDealCrit()
        {
            // Compared with <=, so a roll exactly equal to _prob still succeeds.
            if (ZzRandom.Value <= _prob)
            {
                PlayCastAnimation();
                CastParseEffect().ToYieldInstruction();
                // Attack is read when the crit happens, not when the passive was parsed.
                Owner.TakeTrueEffect(Owner.RoleState.Attack);
            }
        }

        #region 文本模板

        public override string Description => ConstructDesc(
                                                            ToAbsPercent(_prob));

        public override string CompareDesc(BasePassiveAbility other, CompareType type)
        {
            var o = (Passive114)other;
            return ConstructDesc(
                                 CompareAbsPercent(type, _prob, o._prob));
        }

        #endregion
    }
}
