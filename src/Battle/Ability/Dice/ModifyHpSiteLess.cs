using System.Collections;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Dice;
using RensaNix.SyreTia.Role;

namespace RensaNix.SyreTia.Battle.Ability.Dice
{
    /// <summary>
    /// 上场的骰子数量小于 n 的时候，扣除自身血量
    /// </summary>
    public class ModifyHpSiteLess : BaseDiceAbility
    {
        private int _threshold;
        private int _hp;

        private DiceAbilityType _type = DiceAbilityType.ModifyHpSiteLess;

        public ModifyHpSiteLess()
        {
        }

        public override DiceAbilityType Type => _type;

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(2);

            _threshold = (int)parameters[0];
            _hp = (int)parameters[1];
        }

        public override void CheckProbabilityAfterToss()
        {
            IsCastable = true;
        }

        protected override IEnumerator CastCoroutine(RoleEntity caster, RoleEntity receiver)
        {
            if (caster.SiteDices.Count >= _threshold)
            {
                yield return AnimateUnhighlight();
                yield break;
            }
#if !ONLY_DATA
            var animateCast = AnimateCast();
#endif

            yield return CastParseEffect(null, () => { caster.TakeTrueEffect(_hp); });
#if !ONLY_DATA
            yield return animateCast;
#endif
        }

        public override string Desc => ConstructDesc(_threshold, ToAbsInt(_hp));

        public override string CompareInfo<T>(T other, CompareType type)
        {
            var otherAbility = other as ModifyHpSiteLess;
            var compareInt = CompareInt(type, _threshold, otherAbility._threshold);
            var compareAbsInt = CompareAbsInt(type, _hp, otherAbility._hp);

            return ConstructDesc(compareInt, compareAbsInt);
        }
    }
}
