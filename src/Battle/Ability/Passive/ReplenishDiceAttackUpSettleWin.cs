/*
 * Passive ability that runs after points are compared. If the owner won the comparison, it adds an
 * attack modifier and draws dice, and holds up play until the draw, the animation and the parse
 * effect have all finished.
 */
using UniRx;
using System.Collections;
using UnityEngine;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Ability.Passive;
using RensaNix.SyreTia.Role;

namespace RensaNix.SyreTia.Battle.Ability.Passive
{
    public class ReplenishDiceAttackUpSettleWin : BasePassiveAbility
    {
        private int _diceCount;
        private int _attackUp;

        public override PassiveAbilityType Type { get; } = PassiveAbilityType.ReplenishDiceAttackUpSettleWin;

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);

            CheckParameters(2);

            _diceCount = (int)parameters[0];
            _attackUp = (int)parameters[1];
        }

        protected override IEnumerator AfterComparePoint()
        {
            // Only a strictly positive point difference counts as a win, so a tie does nothing.
            if (Owner.GetComparePoint() > 0)
            {
                RoleAttribute attribute = Owner.RoleState.GetAttribute(AttributeName.Attack);
                // The modifier is marked Persistent but is filed under the Round modifier type.
                AttributeModifier modifier = new AttributeModifier(_attackUp, 0, Modifier.Persistent);
                attribute.AddModifier(ModifierType.Round, modifier);

                var castAnimation = PlayCastAnimation();

                // The effect and the animation are started before the replenish and awaited after
                // it, so all three run together.
                var parseEffect = CastParseEffect().ToYieldInstruction();

                yield return Owner.ReplenishDices(_diceCount, DrawCardType.Ability);

                yield return castAnimation;

                yield return parseEffect;
            }
        }

        public override string Description => ConstructDesc(_diceCount, ToAbsInt(_attackUp));

        public override string CompareDesc(BasePassiveAbility other, BaseAbility.CompareType type)
        {
            // Uses as rather than a cast. If other is of a different type, otherDice is null and
            // the field access below throws.
            ReplenishDiceAttackUpSettleWin otherDice = other as ReplenishDiceAttackUpSettleWin;

            return ConstructDesc(CompareInt(type, _diceCount, otherDice._diceCount), CompareAbsInt(type, _attackUp, otherDice._attackUp));
        }
    }
}
