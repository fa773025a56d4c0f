/*
 * Destroys a random subset of the opposing role's hand dice when the ability fires.
 * ParseParameters reads a trigger probability and a dice count, and OnAddHand rolls that
 * probability once to set IsCastable. CastCoroutine shuffles the receiver's hand, plays an effect
 * on each picked die and removes it through the owner's enemy with the Destroy consume type, then
 * refreshes the hand UI. Desc and CompareInfo format the same two parameters for display.
 */
using System;
using System.Collections;
using System.Linq;
using UnityEngine;
using RensaNix.SyreTia.Battle.Utility;
using RensaNix.SyreTia.Dice;
using RensaNix.SyreTia.Role;
using RensaNix.SyreTia.Utility;
using UniRx;

namespace RensaNix.SyreTia.Ability.Entity
{
    /// <summary>
    /// 10-随机销毁对方手牌
    /// </summary>
    /// <example>1.值为0.3f，并且手牌没有大于6，则销毁一张手牌</example>
    /// <example>2.值为0.3f，并且手牌有大于6，则销毁两张手牌</example>
    public class RandomDestroyHandDice : BaseDiceAbility
    {
        /// <summary>
        /// 触发概率
        /// </summary>
        private float _probability;

        /// <summary>
        /// 随机选取骰子数量
        /// </summary>
        private int _diceAmount;

        public override DiceAbilityType Type { get; } = DiceAbilityType.RandomDestroyHandDice;

        /// <summary>
        /// 读取能力参数
        /// </summary>
        /// <param name="parameters">参数数组实例</param>
        public override void ParseParameters(float[] parameters)
        {
            // The base call runs first, then CheckParameters(2) requires both values before they
            // are indexed.
            base.ParseParameters(parameters);
            CheckParameters(2);
            _probability = parameters[0];
            // The int cast truncates toward zero, so 2.9 becomes 2.
            _diceAmount = (int)parameters[1];
        }

        public override void OnAddHand()
        {
            // With _probability 0.3, a roll of 0.25 sets IsCastable and a roll of 0.31 clears it.
            IsCastable = ZzRandom.Value <= _probability;
        }

        protected override IEnumerator CastCoroutine(RoleEntity caster, RoleEntity receiver)
        {
            // Take stops at the hand size, so asking for 3 with 2 dice in hand picks both; an
            // empty hand leads to the unhighlight branch.
            var destroyDices = receiver.HandDices.Scramble().Take(_diceAmount).ToList();
            if (destroyDices.Count == 0)
            {
                yield return AnimateUnhighlight();
                yield break;
            }

            var animateCastCoroutine = AnimateCast();
            ObservableYieldInstruction<Unit> yieldInstruction = null;
            // 这里指针会丢失，所以复制一份
            foreach (var dice in destroyDices)
            {
                yieldInstruction = UniRx.Observable.ToObservable(CastParseEffect(dice.UIHandDice.EffectRoot))
                    .DoOnCompleted(() =>
                    {
                        Owner.Enemy.RemoveHandDice(dice, DiceEntity.DiceConsumeType.Destroy);
                    }).DoOnError(Debug.Log)
                    .ToYieldInstruction();
            }

            yield return yieldInstruction;
            yield return receiver.UpdateHandDicesUI(true);
            yield return animateCastCoroutine;
        }

        public override string   Desc => ConstructDesc(ToPercent(_probability), _diceAmount);

        public override string CompareInfo<T>(T other, CompareType type)
        {
            var target = other as RandomDestroyHandDice;
            var prob = ComparePercent(type, _probability, target!._probability);
            var amount = CompareInt(type, _diceAmount, target._diceAmount);

            return ConstructDesc(prob, amount);
        }
    }
}
