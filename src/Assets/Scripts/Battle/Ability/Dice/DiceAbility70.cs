/*
 * Always castable. On cast it grants the owner armor based on its current attack: _armor for every
 * full _attack points of attack. The armor is applied before the animation and effect play.
 */
using System.Collections;
using RensaNix.SyreTia.Ability;

namespace RensaNix.SyreTia.Assets.Scripts.Battle.Ability.Dice
{
    public class DiceAbility70 : BaseDiceAbility
    { 
        private int _attack;
        private int _armor;

        public override DiceAbilityType Type { get { return DiceAbilityType.DiceAbility70; } }

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(2);
            _attack = (int)parameters[0];
            _armor = (int)parameters[1];
        }

        public override void CheckProbabilityAfterToss()
        {
            IsCastable = true;
        }

        protected override IEnumerator CastCoroutine(Role.RoleEntity caster, Role.RoleEntity receiver)
        {

            // Integer division drops the remainder. Attack 7 with _attack 3 and _armor 2 gives 7 /
            // 3 = 2, then 2 * 2 = 4 armor. Attack below _attack gives 0.
            var gainArmor = Owner.RoleState.Attack / _attack * _armor;
            Owner.GainArmor(gainArmor);

            var anim = AnimateCast();
            yield return CastParseEffect();
            yield return anim;
        }

        public override string Desc => ConstructDesc(ToAbsInt(_attack), ToAbsInt(_armor));
    }

}
