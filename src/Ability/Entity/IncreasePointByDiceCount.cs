using System.Collections;
using RensaNix.SyreTia.Ability.Passive;
using RensaNix.SyreTia.Dice;
using RensaNix.SyreTia.Role;

namespace RensaNix.SyreTia.Ability.Entity
{
    public class IncreasePointByDiceCount : BaseDiceAbility
    {
        private int _dicePoint;

        private DiceAbilityType _type = DiceAbilityType.IncreasePointByDiceCount;

        public IncreasePointByDiceCount() : base()
        {
        }

        public override DiceAbilityType Type => _type;

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(1);

            _dicePoint = (int)parameters[0];
        }

        public override void CheckProbabilityAfterToss()
        {
            IsCastable = true;
        }

        protected override IEnumerator CastCoroutine(RoleEntity caster, RoleEntity receiver)
        {
            var dicesCount = caster.SiteDices.Count;
            // 根据场上的个数，给总点数加成
            var addPoint = dicesCount * _dicePoint;

            var attribute = caster.RoleState.GetAttribute(AttributeName.TotalPointPlusMinus);
            var attributeModifier = new AttributeModifier(addPoint, 0, Modifier.CurrentRound);
            attribute.AddModifier(ModifierType.Round, attributeModifier);

#if !ONLY_DATA
            var animateCast = AnimateCast();
            yield return CastParseEffect(null,
                (() => { caster.UIForm.AnimateUpdateTotalPoint(); })
            );

            yield return animateCast;

#else
            yield break;
#endif
        }

        public override string Desc => ConstructDesc(ToAbsInt(_dicePoint));

        public override string CompareInfo<T>(T other, CompareType type)
        {
            var abilityOther = other as IncreasePointByDiceCount;

            var compareAbsInt = CompareAbsInt(type, _dicePoint, abilityOther._dicePoint);

            return ConstructDesc(compareAbsInt);
        }

        public override void DeterminacyEvaluate()
        {
            Evaluation.Point = _dicePoint * _diceEntity.Owner.SiteDices.Count;
        }

        public override void NondeterminacyEvaluate()
        {
            Evaluation.Point = _dicePoint * _diceEntity.Owner.HandDices.Count;
        }
    }
}
