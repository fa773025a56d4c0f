/*
 * Sets the maximum point of every other dice on the owner's site, and of every dice on the enemy's
 * site, to this dice's maximum. A parse effect plays on each changed dice, and then both sites are
 * refreshed.
 */
using System.Collections;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Dice;
using RensaNix.SyreTia.Role;
using UniRx;

namespace RensaNix.SyreTia.Battle.Ability.Dice
{
    // 场地上双方所有骰子的最大值等于此骰子的最大值
    public class DiceAbility52 : BaseDiceAbility
    {
        public override DiceAbilityType Type { get; } = DiceAbilityType.DiceAbility52;
        
        public override void CheckProbabilityAfterToss()
        {
            IsCastable = true;
        }

        protected override IEnumerator CastCoroutine(RoleEntity caster, RoleEntity receiver)
        {
            var animateCast = AnimateCast();
            ObservableYieldInstruction<Unit> instruction = null;
            
            foreach (var dice in Owner.SiteDices)
            {
                // The source dice itself gets no effect and keeps its own maximum.
                if (dice == _diceEntity) continue;
                
                dice.MaxPoint = _diceEntity.MaxPoint;
                instruction = CastParseEffect(dice.GetEffectRoot(), null).ToYieldInstruction();
            }

            foreach (var dice in Owner.Enemy.SiteDices)
            {
                dice.MaxPoint = _diceEntity.MaxPoint;
                instruction = CastParseEffect(dice.GetEffectRoot(), null).ToYieldInstruction();
            }

            // Only the owner's refresh is awaited, while the enemy's runs on its own. If neither
            // site has other dice, instruction stays null and yielding it waits one frame.
            var ownerInstruction = Owner.UIForm.UpdateSiteUI();
            Owner.Enemy.UIForm.UpdateSiteUI();
            
            yield return instruction;
            yield return ownerInstruction;
            yield return animateCast;
        }
    }
}
