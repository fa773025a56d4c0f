/*
 * Destroys up to a set number of the enemy's site dice whose point is below a threshold. It plays
 * a parse effect on each chosen dice and waits for the last one. Then it removes the dice and
 * waits for the enemy site UI and the cast animation.
 */
using System.Collections;
using System.Linq;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Dice;
using RensaNix.SyreTia.Role;
using UniRx;
using UnityEngine;

namespace RensaNix.SyreTia.Battle.Ability.Dice
{
    // 删除敌方场上X个小于Y点的骰子
    public class DiceAbility50 : BaseDiceAbility
    {
        public override DiceAbilityType Type { get; } = DiceAbilityType.DiceAbility50;

        private int _cardCount;
        private int _pointThreshold;
        
        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(2);

            _cardCount = (int) parameters[0];
            _pointThreshold = (int)parameters[1];
        }

        public override void CheckProbabilityAfterToss()
        {
            IsCastable = true;
        }

        protected override IEnumerator CastCoroutine(RoleEntity caster, RoleEntity receiver)
        {
            // The check is strictly below, so with a threshold of 3, dice showing 1 or 2 qualify
            // and 3 does not. Take keeps the first matches in site order, so a count of 2 with
            // three matches leaves the third dice.
            var dices = Owner.Enemy.SiteDices
                .Where(dice => dice.Point < _pointThreshold)
                .Take(_cardCount)
                .ToList();

            if (dices.Count > 0)
            {
                var animateCast = AnimateCast();
                ObservableYieldInstruction<Unit> instruction = null;
                
                foreach (var dice in dices)
                {
                    // Only the last effect's instruction is kept; the earlier ones start
                    // immediately and run alongside it.
                    instruction = CastParseEffect(dice.GetEffectRoot(), null).ToYieldInstruction();
                }
                
                yield return instruction;
                // Removal comes after the effects so they still have dice to play on. The dices
                // list is separate, so removing from the enemy's site collection does not disturb
                // this loop.
                foreach (var dice in dices)
                {
                    Owner.Enemy.RemoveSiteDice(dice, DiceEntity.DiceConsumeType.Destroy);
                }
                
                // The site UI is refreshed only after every removal, so it redraws once.
                yield return Owner.Enemy.UIForm.UpdateSiteUI();
                yield return animateCast;
            }
            else
            {
                yield return AnimateUnhighlight();
            }
        }
        
        public override string Desc => ConstructDesc(_cardCount, _pointThreshold);
    }
}
