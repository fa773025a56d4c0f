/*
 * Rerolls one randomly chosen site die of the caster. CheckProbabilityAfterToss marks it castable
 * unconditionally, and CastCoroutine picks an index, plays the effect on that die and, in the
 * effect callback, rerolls the die by index and refreshes the site UI.
 */
using System.Collections;
using UniRx;
using RensaNix.SyreTia.Role;
using RensaNix.SyreTia.Utility;

namespace RensaNix.SyreTia.Ability.Entity
{
    /// <summary>
    /// 14-随机重铸场上骰子
    /// </summary>
    public class RandomRetossSiteDice : BaseDiceAbility
    {
        public override DiceAbilityType Type { get; } = DiceAbilityType.RandomRetossSiteDice;

        /// <summary>
        /// 提前决定是否触发
        /// </summary>
        public override void CheckProbabilityAfterToss()
        {
            IsCastable = true;
        }

        protected override IEnumerator CastCoroutine(RoleEntity caster, RoleEntity receiver)
        {
            var animateCast = AnimateCast();
            var allCount = caster.SiteDices.Count;
            // The same index picks the effect's die and is passed to RetoosDice.
            var index = ZzRandom.Range(0, allCount);
            var dice = caster.SiteDices[index];
            yield return CastParseEffect(dice.UISiteDice.EffectRoot, () =>
            {
                caster.RetoosDice(index);
                caster.UIForm.UpdateSiteUI();
            }).ToYieldInstruction();
            yield return animateCast;
        }
    }
}
