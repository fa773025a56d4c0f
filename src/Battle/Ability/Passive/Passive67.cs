/*
 * After each point comparison, counts the site dice on both sides whose point is below _point. If
 * there are any, it adds a persistent round attack modifier of count × _attack to the chosen side
 * and then waits for the cast animation.
 */
using System;
using System.Collections;
using RensaNix.SyreTia.Ability.Passive;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Dice;
using RensaNix.SyreTia.Role;
using System.Linq;

namespace RensaNix.SyreTia.Battle.Ability.Passive
{
    public class Passive67 : BasePassiveAbility
    {
        private AbilityTarget _abilityTarget;
        private int _point;
        private int _attack;

        public override PassiveAbilityType Type => PassiveAbilityType.Passive67;

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(3);
            _abilityTarget = (AbilityTarget) (int) parameters[0];
            _point = (int) parameters[1];
            _attack = (int) parameters[2];
        }

        protected override IEnumerator AfterComparePoint()
        {
            // The comparison is strict, so with _point 3 only dice showing 1 or 2 count. Two such
            // dice with _attack 2 give a +4 modifier.
            int count = Owner.SiteDices.Count(dice => dice.Point < _point);

            count += Owner.Enemy.SiteDices.Count(dice => dice.Point < _point);
                
            // If there are no low dice, no modifier is added and no animation plays.
            if (count == 0)
                yield break;

            var target = _abilityTarget == AbilityTarget.Own ? Owner : Owner.Enemy;

            var attackAttr = target.RoleState.GetAttribute(AttributeName.Attack);

            var modifier = new AttributeModifier(count * _attack, 0, Modifier.Persistent);
            // The modifier is added under ModifierType.Round, and each trigger adds a new modifier
            // alongside any earlier ones.
            attackAttr.AddModifier(ModifierType.Round, modifier);

            yield return PlayCastAnimation();
        }
        
        public override string Description => ConstructDesc(_point, ToAbsInt(_attack));
    }
}
