using System.Collections;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Ability.Passive;
using RensaNix.SyreTia.Dice;
using RensaNix.SyreTia.Role;

namespace RensaNix.SyreTia.Battle.Ability.Dice
{
    /// <summary>
    /// 上场的骰子数量小于 n 的时候，修改自身攻击力
    /// </summary>
    public class ModifyAttackSiteLess : BaseDiceAbility
    {
        private int _threshold;
        private int _attack;

        private DiceAbilityType _type = DiceAbilityType.ModifyAttackSiteLess;

        public ModifyAttackSiteLess()
        {
        }

        public override DiceAbilityType Type => _type;

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(2);

            _threshold = (int)parameters[0];
            _attack = (int)parameters[1];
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

            var attribute = caster.RoleState.GetAttribute(AttributeName.Attack);
            var modifier = new AttributeModifier(_attack, 0, Modifier.Persistent);
            attribute.AddModifier(ModifierType.Round, modifier);

            yield return CastParseEffect(null, null);

#if !ONLY_DATA
            yield return animateCast;
#endif
        }

        public override string Desc => ConstructDesc(_threshold, ToAbsInt(_attack));

        public override string CompareInfo<T>(T other, CompareType type)
        {
            var abilityOther = other as ModifyAttackSiteLess;

            var compareInt = CompareInt(type, _threshold, abilityOther._threshold);
            var compareAbsInt = CompareAbsInt(type, _attack, abilityOther._attack);

            return ConstructDesc(compareInt, compareAbsInt);
        }
    }
}
