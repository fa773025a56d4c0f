/*
 * Round-end passive for an owner who is behind on points. While both sides are alive, it applies a
 * fixed true effect to the enemy and gives the owner an attack modifier for the round. The
 * evaluation hooks report that fixed value as the enemy's Hp when evaluation fails, and 0 when it
 * wins.
 */
using UniRx;
using System.Collections;
using UnityEngine;
using RensaNix.SyreTia.Ability.Passive;

namespace RensaNix.SyreTia.Ability.Passive
{
    public class ReverseHealBeforePointSettle : BasePassiveAbility
    {
        private int _constValue;
        private int _attackUp;

        public override PassiveAbilityType Type { get; } = PassiveAbilityType.ReverseHealBeforePointSettle;

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);

            CheckParameters(2);
            _constValue = (int)parameters[0];
            _attackUp = (int)parameters[1];
        }

        protected override IEnumerator OnRoundEnd()
        {
            int pointDiff = Owner.GetComparePoint();
            // GetComparePoint below zero is the only trigger. The alive checks stop the effect
            // after either side has died during the round.
            if (pointDiff < 0 && !Owner.IsDead() && !Owner.Enemy.IsDead())
            {
                Coroutine castAnimation = PlayCastAnimation();
                // Both the enemy effect and the attack modifier run inside the parse effect's
                // callback, so they apply when the effect reaches that point rather than at once.
                yield return CastParseEffect(null, () =>
                {
                    Owner.Enemy.TakeTrueEffect(_constValue);
                    // The modifier adds _attackUp to Attack and is stored under the Round modifier
                    // type.
                    var modifier = new Role.AttributeModifier(_attackUp, 0, -1);
                    var attribute = Owner.RoleState.GetAttribute(Role.AttributeName.Attack);
                    attribute.AddModifier(Role.ModifierType.Round, modifier);
                });
                
                yield return castAnimation;
            }
        }

        /// <summary>
        /// Evaluation receives the raw _constValue with its sign intact, while Description shows
        /// only its absolute value.
        /// </summary>
        protected override void OnEvaluateFail()
        {
            Evaluation.EnemyHp = _constValue;
        }

        protected override void OnEvaluateWin()
        {
            Evaluation.EnemyHp = 0;
        }

        /// <summary>
        /// Both numbers are shown as absolute values, so the sign in the configuration never
        /// appears in the text.
        /// </summary>
        public override string Description => ConstructDesc(ToAbsInt(_constValue), ToAbsInt(_attackUp));

        public override string CompareDesc(BasePassiveAbility other, BaseAbility.CompareType type)
        {
            ReverseHealBeforePointSettle otherAbility = (ReverseHealBeforePointSettle)other;

            return ConstructDesc(CompareAbsInt(type, _constValue, otherAbility._constValue), 
                CompareAbsInt(type, _attackUp, otherAbility._attackUp));
        }
    }
}
