/*
 * Rerolls the caster's own lowest-point site die. OnAddHand rolls the parsed probability into
 * IsCastable. CastCoroutine scans the caster's site dice, plays the effect on the smallest one
 * and, inside the effect callback, rerolls it by index and refreshes the caster's site UI.
 */
using System.Collections;
using UniRx;
using RensaNix.SyreTia.Dice;
using RensaNix.SyreTia.Role;
using RensaNix.SyreTia.Utility;

namespace RensaNix.SyreTia.Ability.Entity
{
    /// <summary>
    /// 36-重铸自己最小的场牌
    /// </summary>
    public class RetossMinDice : BaseDiceAbility
    {
        public override DiceAbilityType Type { get; } = DiceAbilityType.RetossSelfMinDice;
        
        /// <summary>
        /// 触发几率
        /// </summary>
        private float _prob;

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
            var animateCast = AnimateCast();
            // Starting at 0 and replacing only on a strictly smaller point keeps the first of
            // equal minima, e.g. points 2, 5, 2 select index 0.
            var index = 0;
            for (var i = 0; i < caster.SiteDices.Count; i++)
            {
                if (caster.SiteDices[i].Point < caster.SiteDices[index].Point)
                    index = i;
            }

            var targetDice = caster.SiteDices[index];
            yield return CastParseEffect(targetDice.GetEffectRoot(), () =>
            {
                // The reroll and UI refresh run inside the callback, so they happen only when
                // CastParseEffect invokes it.
                caster.RetoosDice(index);
                caster.UIForm.UpdateSiteUI();
            }).ToYieldInstruction();
            yield return animateCast;
        }
        
        public override string Desc => ConstructDesc(ToPercent(_prob));

        public override string CompareInfo<T>(T other, CompareType type)
        {
            var target = other as RetossMinDice;
            var prob = ComparePercent(type, _prob, target!._prob);
            
            return ConstructDesc(prob);
        }
    }
}
