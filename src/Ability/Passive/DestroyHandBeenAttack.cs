/*
 * After a point comparison in which the owner's compare point is negative, rolls ZzRandom.Value
 * against a stored chance and, on success, asks RandomUtility for a set number of random dice from
 * the enemy's hand. It then plays an effect on each picked die, removes the dice as destroyed and
 * refreshes the enemy's hand display. ParseParameters must run first, because it fills the chance
 * and the count from a two-value array. The cast animation coroutine starts before the dice
 * effects and is awaited last, so it runs alongside them.
 */
using System.Collections;
using System.Diagnostics;
using UniRx;
using UnityEngine;
using RensaNix.SyreTia.Battle;
using RensaNix.SyreTia.Battle.Utility;
using RensaNix.SyreTia.Dice;
using RensaNix.SyreTia.Utility;
using Debug=UnityEngine.Debug;

namespace RensaNix.SyreTia.Ability.Passive
{
    /// <summary>
    /// 被攻击时，敌人手牌按百分比摧毁
    /// </summary>
    public class DestroyHandBeenAttack : BasePassiveAbility
    {
        public override PassiveAbilityType Type => _type;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly PassiveAbilityType _type = PassiveAbilityType.DestroyHandBeenAttack;
        /// <summary>
        /// The ability goes on only when ZzRandom.Value is not greater than this: with 0.3, a roll
        /// of 0.25 fires and a roll of 0.31 does not.
        /// </summary>
        private float _prob;
        private int _destroyAmount;

        public DestroyHandBeenAttack()
        {
        }

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(2);
            _prob = parameters[0];
            // The cast truncates toward zero, so 2.9 becomes 2.
            _destroyAmount = (int)parameters[1];
        }

        protected override IEnumerator AfterComparePoint()
        {
            // Only a lost point comparison (being attacked) may trigger; a tie or a win never does.
            if (Owner.GetComparePoint() >= 0) yield break;

            if (ZzRandom.Value > _prob) yield break;

            // An empty enemy hand ends the ability before any animation starts.
            if (Owner.Enemy.HandDices.Count == 0)
            {
                yield break;
            }

            Coroutine castAnimation = PlayCastAnimation();
            
            var randomDices = RandomUtility.RandomGetElements(Owner.Enemy.HandDices, _destroyAmount);
            // Each pass of the loop below overwrites this, so the yield after it waits only on the
            // effect of the last picked die.
            ObservableYieldInstruction<Unit> yieldInstruction = null;
            foreach (var d in randomDices)
            {
                yieldInstruction = CastParseEffect(d.GetEffectRoot()).ToYieldInstruction();
            }
            yield return yieldInstruction;

            // Dice are removed only after the effects above, so those effects play on dice still
            // held in the hand.
            foreach (var d in randomDices)
            {
                Owner.Enemy.RemoveHandDice(d, DiceEntity.DiceConsumeType.Destroy);
            }

            // The hand display is refreshed before the cast animation is awaited, so the removal
            // shows while the animation may still be running.
            yield return Owner.Enemy.UpdateHandDicesUI(true);
            
            yield return castAnimation;
        }

        public override string Description => 
            ConstructDesc(ToPercent(_prob), _destroyAmount);

        public override string CompareDesc(BasePassiveAbility other, BaseAbility.CompareType type)
        {
            var castedOther = (DestroyHandBeenAttack) other;
            return ConstructDesc(
                ComparePercent(type, _prob, castedOther._prob),
                CompareInt(type, _destroyAmount, castedOther._destroyAmount));
        }
    }
}
