/*
 * When cast, this dice ability sets this die's base point to its minimum. Castability is rolled
 * once when the die is added to hand, by comparing ZzRandom.Value with the first parameter. The
 * cast coroutine itself applies no further check. The evaluation methods write the resulting point
 * change to Evaluation.Point.
 */
using System.Collections;
using System.Diagnostics;
using UniRx;
using UnityEngine;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Role;
using RensaNix.SyreTia.Utility;
namespace RensaNix.SyreTia.Battle.Ability.Dice
{
    /// <summary>
    /// 必定点数最小
    /// </summary>
    public class ToMinPoint : BaseDiceAbility
    {
        private float _prob;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DiceAbilityType _type = DiceAbilityType.ToMinPoint;

        public override DiceAbilityType Type { get { return _type; } }


        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(1);
            _prob = parameters[0];
        }

        public override void OnAddHand()
        {
            // With a _prob of 0.3, a value of 0.3 or less makes it castable, since equality
            // counts.
            IsCastable = ZzRandom.Value <= _prob;
        }

        protected override IEnumerator CastCoroutine(RoleEntity caster, RoleEntity receiver)
        {
            Coroutine animateCast = AnimateCast();
            yield return CastParseEffect(null, () =>
            {
                _diceEntity.SetBasePoint(_diceEntity.MinPoint, true);
                caster.UIForm.UpdateSiteUI();
            }).ToYieldInstruction();
            yield return animateCast;
        }

        public override string Desc
        {
            get { return ConstructDesc(ToPercent(_prob)); }
        }

        public override string CompareInfo<T>(T other, CompareType type)
        {
            var target = other as ToMinPoint;
            return ConstructDesc(ComparePercent(type, _prob, target._prob));
        }

        public override void DeterminacyEvaluate()
        {
            // Records the change the cast would make: a min of 1 and a current point of 4 gives
            // -3. It is zero when not castable.
            Evaluation.Point = IsCastable ? (_diceEntity.MinPoint - _diceEntity.Point) : 0;
        }

        public override void NondeterminacyEvaluate()
        {
            // An outcome that is not yet known is scored as no change.
            Evaluation.Point = 0;
        }
    }
}
