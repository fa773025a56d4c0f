using System.Collections;
using RensaNix.SyreTia.Ability.Passive;
using RensaNix.SyreTia.Dice;
using RensaNix.SyreTia.Role;
using RensaNix.SyreTia.Utility;

namespace RensaNix.SyreTia.Ability.Entity
{
    public class IncreaseSelfTotalPoint : BaseDiceAbility
    {
        private float _probability;
        private int _addPoint;

        private DiceAbilityType _type = DiceAbilityType.IncreaseSelfTotalPoint;

        public override DiceAbilityType Type => _type;

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(2);

            _probability = parameters[0];
            _addPoint = (int)parameters[1];
        }

        public override void OnAddHand()
        {
            IsCastable = ZzRandom.Value <= _probability;
        }

        protected override IEnumerator CastCoroutine(RoleEntity caster, RoleEntity receiver)
        {
            if (IsCastable)
            {
                IsCastable = false;

#if !ONLY_DATA
                var animateCast = AnimateCast();
#endif
                var attribute = Owner.RoleState.GetAttribute(AttributeName.TotalPointPlusMinus);
                var attributeModifier = new AttributeModifier(_addPoint, 0, Modifier.CurrentRound);
                attribute.AddModifier(ModifierType.Round, attributeModifier);

#if !ONLY_DATA

                yield return CastParseEffect(null, (() => { Owner.UIForm.AnimateUpdateTotalPoint(); }));

                yield return animateCast;
#else
                yield break;
#endif
            }
        }

        public override string Desc => ConstructDesc(ToPercent(_probability), ToAbsInt(_addPoint));

        public override string CompareInfo<T>(T other, CompareType type)
        {
            var abilityOther = other as IncreaseSelfTotalPoint;

            var comparePercent = ComparePercent(type, _probability, abilityOther._probability);
            var compareAbsInt = CompareAbsInt(type, _addPoint, abilityOther._addPoint);

            return ConstructDesc(comparePercent, compareAbsInt);
        }

        public override void DeterminacyEvaluate()
        {
            Evaluation.Point = IsCastable ? _addPoint : 0;
        }

        public override void NondeterminacyEvaluate()
        {
            Evaluation.Point = _addPoint;
        }
    }
}
