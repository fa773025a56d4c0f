/*
 * Lowers the enemy's total point for the current round. OnAddHand rolls the parsed probability
 * once into IsCastable. CastCoroutine acts only while still castable: it clears the flag, adds a
 * round modifier carrying _reducePoint to the enemy's TotalPointPlusMinus attribute and animates
 * the enemy's total. The evaluation methods score the ability by the absolute reduction.
 */
using System.Collections;
using UnityEngine;
using RensaNix.SyreTia.Ability.Passive;
using RensaNix.SyreTia.Role;
using RensaNix.SyreTia.Utility;

namespace RensaNix.SyreTia.Ability.Entity
{
    /// <summary>
    /// 15-自己的回合开始时，有50%的概率减少对方1点总点数
    /// </summary>
    public class ReduceEnemyTotalPoint : BaseDiceAbility
    {
        public override void OnAddHand()
        {
            IsCastable = ZzRandom.Value <= _probability;
        }

        public override DiceAbilityType Type { get; } = DiceAbilityType.ReduceEnemyTotalPoint;

        /// <summary>
        /// 发动概率
        /// </summary>
        private float _probability;

        /// <summary>
        /// 减少点数
        /// </summary>
        private int _reducePoint;

        /// <summary>
        /// 读取能力参数
        /// </summary>
        /// <param name="parameters">参数数组实例</param>
        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(2);
            _probability = parameters[0];
            _reducePoint = (int)parameters[1];
        }

        protected override IEnumerator CastCoroutine(RoleEntity caster, RoleEntity receiver)
        {
            if (IsCastable)
            {
                // Clearing the flag first means a second call does nothing until OnAddHand rolls
                // again.
                IsCastable = false;
                var animateCast = AnimateCast();
                var attribute = Owner.Enemy.RoleState.GetAttribute(AttributeName.TotalPointPlusMinus);
                // _reducePoint goes into the modifier with its sign unchanged, while Desc and the
                // evaluations use its absolute value, e.g. -1 shows and scores as 1.
                var attributeModifier = new AttributeModifier(_reducePoint, 0, Modifier.CurrentRound);
                attribute.AddModifier(ModifierType.Round, attributeModifier);
                yield return CastParseEffect(null, () =>
                {
                    Owner.Enemy.UIForm.AnimateUpdateTotalPoint();
                });
                yield return animateCast;
            }
        }

        public override string   Desc => ConstructDesc(ToPercent(_probability), ToAbsInt(_reducePoint));

        public override string CompareInfo<T>(T other, CompareType type)
        {
            var target = other as ReduceEnemyTotalPoint;
            var prob = ComparePercent(type, _probability, target!._probability);
            var reduce = CompareAbsInt(type, _reducePoint, target._reducePoint);

            return ConstructDesc(prob, reduce);
        }
        
        /// <summary>
        /// 确定性的减少对方总点数，将给自己带来加成
        /// </summary>
        public override void DeterminacyEvaluate()
        {
            // A failed roll scores 0; otherwise a parameter of -2 scores 2.
            Evaluation.Point = IsCastable == false ? 0 : Mathf.Abs(_reducePoint);
        }
        
        /// <summary>
        /// 不确定性的减少对方总点数，将给自己带来加成
        /// </summary>
        public override void NondeterminacyEvaluate()
        {
            // Ignores IsCastable and always scores the absolute reduction.
            Evaluation.Point = Mathf.Abs(_reducePoint);
        }
    }
}
