/*
 * Lowers the enemy's armor by a configured amount and gives the owner the armor that the enemy's
 * GainArmor call reports. The cast effect plays only when that amount is nonzero.
 */
using System.Collections;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Dice;
using RensaNix.SyreTia.Role;
using UniRx;
using UnityEngine;

namespace RensaNix.SyreTia.Battle.Ability.Dice
{
    // 使敌方减甲
    public class DiceAbility47 : BaseDiceAbility
    {
        public override DiceAbilityType Type { get; } = DiceAbilityType.DiceAbility47;

        private int _armor;
        
        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(1);

            // The value is passed straight to the enemy's GainArmor, so it is expected to be zero
            // or negative; a positive value is logged as an error but still stored.
            _armor = (int) parameters[0];

            if (_armor > 0) Debug.LogError($"Dice:{Id}, Armor > 0, check parameter");
        }

        public override void CheckProbabilityAfterToss()
        {
            IsCastable = true;
        }

        protected override IEnumerator CastCoroutine(RoleEntity caster, RoleEntity receiver)
        {
            // Example: with _armor -3 and GainArmor returning -3, the owner then gains 3, while a
            // return of 0 skips the transfer and only removes the highlight.
            var gainArmor = Owner.Enemy.GainArmor(_armor);
            
            if (gainArmor != 0)
            {
                // 自己获得对方减去的甲
                Owner.GainArmor(-gainArmor);

                var animateCast = AnimateCast();
                
                yield return CastParseEffect(null, null);
                
                yield return animateCast;
            }
            else
            {
                yield return AnimateUnhighlight();
            }
        }
        
        public override string Desc => ConstructDesc(ToAbsInt(_armor));
    }
}
