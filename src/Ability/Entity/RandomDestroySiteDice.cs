/*
 * Destroys a random subset of the opposing role's site dice, and scores how much that helps its
 * owner. Parameters, the OnAddHand probability roll and the cast follow the hand variant, but draw
 * from SiteDices, play on each die's UISiteDice effect root and refresh with UpdateAllUI.
 * DeterminacyEvaluate scores a known cast from turn order and the enemy's site dice, while
 * NondeterminacyEvaluate uses only the enemy's smallest card-type point.
 */
using System;
using System.Collections;
using System.Linq;
using UniRx;
using UnityEngine;
using RensaNix.SyreTia.Battle.Utility;
using RensaNix.SyreTia.Dice;
using RensaNix.SyreTia.Role;
using RensaNix.SyreTia.Utility;

namespace RensaNix.SyreTia.Ability.Entity
{
    /// <summary>
    /// 11-随机销毁对方场上的骰子
    /// </summary>
    /// <example>1.值为0.3f，并且场上没有大于6，则销毁一张场上骰子</example>
    /// <example>2.值为0.3f，并且场上有大于6，则销毁两张场上骰子</example>
    public class RandomDestroySiteDice : BaseDiceAbility
    {
        /// <summary>
        /// 触发概率
        /// </summary>
        private float _probability;

        /// <summary>
        /// 随机选取骰子数量
        /// </summary>
        private int _diceAmount;

        public override DiceAbilityType Type { get; } = DiceAbilityType.RandomDestroySiteDice;

        /// <summary>
        /// 读取能力参数
        /// </summary>
        /// <param name="parameters">参数数组实例</param>
        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(2);
            _probability = parameters[0];
            _diceAmount = (int)parameters[1];
        }

        public override void OnAddHand()
        {
            IsCastable = ZzRandom.Value <= _probability;
        }

        protected override IEnumerator CastCoroutine(RoleEntity caster, RoleEntity receiver)
        {
            // An empty enemy site yields no picks, so the ability only unhighlights and ends
            // without the cast animation.
            var destroyDices = receiver.SiteDices.Scramble().Take(_diceAmount).ToList();
            if (destroyDices.Count == 0)
            {
                yield return AnimateUnhighlight();
                yield break;
            }

            // AnimateCast is created here but yielded last, after the destroy effects and the UI
            // refresh.
            var animateCastCoroutine = AnimateCast();
            ObservableYieldInstruction<Unit> yieldInstruction = null;
            // 这里指针会丢失，所以复制一份
            foreach (var dice in destroyDices)
            {
                yieldInstruction = UniRx.Observable.ToObservable(CastParseEffect(dice.UISiteDice.EffectRoot))
                    .DoOnCompleted(() =>
                    {
                        Owner.Enemy.RemoveSiteDice(dice, DiceEntity.DiceConsumeType.Destroy);
                    }).DoOnError(Debug.Log)
                    .ToYieldInstruction();
            }

            yield return yieldInstruction;
            yield return receiver.UpdateAllUI(true, false);
            yield return animateCastCoroutine;
        }

        public override string   Desc => ConstructDesc(ToPercent(_probability), _diceAmount);

        public override string CompareInfo<T>(T other, CompareType type)
        {
            var target = other as RandomDestroySiteDice;
            var prob = ComparePercent(type, _probability, target!._probability);
            var amount = CompareInt(type, _diceAmount, target._diceAmount);

            return ConstructDesc(prob, amount);
        }

        /// <summary>
        /// 确定性的摧毁对方场牌，将给自己带来加成
        /// </summary>
        public override void DeterminacyEvaluate()
        {
            // An ability that lost its probability roll scores zero.
            if (IsCastable == false)
            {
                Evaluation.Point = 0;
                return;
            }

            // 先手则评估最小的手牌*摧毁的骰子个数的一半
            if (_diceEntity.Owner.IsRoleFirstHand())
                Evaluation.Point = _diceAmount * _diceEntity.Owner.Enemy.GetCardTypeMinPoint() / 2;
            // 后手并且对方有场牌
            else if (_diceEntity.Owner.Enemy.SiteDices.Count != 0)
            {
                // Moving second against site dice, the score is the weakest die's point, e.g. site
                // points 4, 2, 6 give 2.
                var minPoint = _diceEntity.Owner.Enemy.SiteDices.Min(dice => dice.Point);
                Evaluation.Point = minPoint;
            }
            // 后手并且对方没有场牌则没有加成
            else
            {
                Evaluation.Point = 0;
            }
        }

        /// <summary>
        /// 不确定性的摧毁对方场牌，将给自己带来加成
        /// </summary>
        public override void NondeterminacyEvaluate()
        {
            // Uses the first-hand formula of DeterminacyEvaluate without the castability check,
            // e.g. 2 dice against a minimum point of 6 give 2 * 6 / 2 = 6.
            Evaluation.Point = _diceAmount * _diceEntity.Owner.Enemy.GetCardTypeMinPoint() / 2;
        }
    }
}
