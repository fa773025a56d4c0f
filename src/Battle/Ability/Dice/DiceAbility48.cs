/*
 * Adds one point to the owner's round total for each full block of armor it holds. When this bonus
 * is nonzero it refreshes the total-point display and plays the cast. CompareInfo builds a
 * description comparing this ability's armor step with another instance's.
 */
using System.Collections;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Ability.Passive;
using RensaNix.SyreTia.Dice;
using RensaNix.SyreTia.Role;
using UniRx;

namespace RensaNix.SyreTia.Battle.Ability.Dice
{
    // 每有N甲，总点数+1
    public class DiceAbility48 : BaseDiceAbility
    {
        public override DiceAbilityType Type { get; } = DiceAbilityType.DiceAbility48;

        private int _armorOnePoint;
        
        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(1);

            _armorOnePoint = (int) parameters[0];
        }

        public override void CheckProbabilityAfterToss()
        {
            IsCastable = true;
        }

        protected override IEnumerator CastCoroutine(RoleEntity caster, RoleEntity receiver)
        {
            var armor = Owner.RoleState.Armor;
            // Integer division drops the remainder: 7 armor with a step of 3 gives 2 points, and 2
            // armor gives 0, which goes to the unhighlight branch. A step of 0 throws
            // DivideByZeroException.
            var point = armor / _armorOnePoint;

            if (point != 0)
            {
                var attribute = Owner.RoleState.GetAttribute(AttributeName.TotalPointPlusMinus);
                // The bonus goes in the first argument as a flat amount and lasts only for the
                // current round.
                var modifier = new AttributeModifier(point, 0, Modifier.CurrentRound);
                
                attribute.AddModifier(ModifierType.Round, modifier);
                // The display is refreshed before the parse effect plays, so the new total shows
                // up with the cast.
                Owner.UIForm.AnimateUpdateTotalPoint();

                var animateCast = AnimateCast();
                
                yield return CastParseEffect(null, null);
                
                yield return animateCast;
            }
            else
            {
                yield return AnimateUnhighlight();
            }
        }
        
        public override string Desc => ConstructDesc(_armorOnePoint);

        public override string CompareInfo<T>(T other, CompareType type)
        {
            // The other ability must be a DiceAbility48; any other type makes the as-cast null,
            // and reading its field then throws.
            var ability = other as DiceAbility48;
            return ConstructDesc(
                CompareInt(type, _armorOnePoint, ability._armorOnePoint)
            );
        }
    }
}
