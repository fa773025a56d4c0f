/*
 * Rerolls the opposing role's highest-point site die. OnAddHand rolls the single parsed
 * probability into IsCastable. CastCoroutine finds the largest die, plays the effect on its root
 * and, in the callback, rerolls it by index and refreshes the receiver's site UI.
 */
using System.Collections;
using System.Collections.Generic;
using UniRx;
using RensaNix.SyreTia.Role;
using RensaNix.SyreTia.Utility;

namespace RensaNix.SyreTia.Ability.Entity
{
    /// <summary>
    /// 32-重铸对方场上最大点牌
    /// </summary>
    /// <example>重铸对方场上最大点牌</example>
    public class RetossMaxDice : BaseDiceAbility
    {
        /// <summary>
        /// 触发几率
        /// </summary>
        private float _prob;

        public override DiceAbilityType Type { get; } = DiceAbilityType.RetossEnemyMaxDice;
        
        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(1);
            _prob = parameters[0];
        }

        public override void OnAddHand()
        {
            IsCastable = ZzRandom.Value <= _prob;
        }

        protected override IEnumerator CastCoroutine(RoleEntity caster, RoleEntity receiver)
        {
            // An empty enemy site has no target, so the cast only unhighlights.
            if (receiver.SiteDices.Count == 0)
            {
                yield return AnimateUnhighlight();
                yield break;
            }
            
            var animateCast = AnimateCast();
            var index = 0;
            for (var i = 0; i < receiver.SiteDices.Count; i++)
            {
                // The strict comparison keeps the first of equal maxima, e.g. points 3, 6, 6
                // select index 1.
                if (receiver.SiteDices[i].Point > receiver.SiteDices[index].Point)
                    index = i;
            }

            var targetDice = receiver.SiteDices[index];
            yield return CastParseEffect(targetDice.GetEffectRoot(), () =>
            {
                // RetoosDice takes the index found above, so the site list must keep its order
                // until the effect callback runs.
                receiver.RetoosDice(index);
                receiver.UIForm.UpdateSiteUI();
            }).ToYieldInstruction();
            yield return animateCast;
        }
        
        /// <summary>
        /// Only the probability is formatted, as a percentage.
        /// </summary>
        public override string Desc => ConstructDesc(ToPercent(_prob));

        public override string CompareInfo<T>(T other, CompareType type)
        {
            var target = other as RetossMaxDice;
            var prob = ComparePercent(type, _prob, target!._prob);
            
            return ConstructDesc(prob);
        }
    }
}
