/*
 * Every _round rounds, copies the enemy's attack into the owner's base attack and the enemy's hp
 * into the owner's current hp, then plays the cast effect and animation.
 */
using System.Collections;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Ability.Passive;
using RensaNix.SyreTia.Battle;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.Role;

namespace RensaNix.SyreTia.Assets.Scripts.Battle.Ability.Passive
{
    public class Passive81 : BasePassiveAbility
    {
        private int _round;

        public override PassiveAbilityType Type => PassiveAbilityType.Passive81;

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(1);
            _round = (int) parameters[0];
        }

        protected override IEnumerator OnRoundEnd()
        {
            var battleManager = GameManagerEntry.GetManager<BattleManager>();
            // Uses the battle manager's round count, so with _round 3 the rounds that trigger are
            // 3, 6, 9 and so on.
            if (battleManager.RoundCount % _round == 0)
            {
                var castAnimation = PlayCastAnimation();
                var attackAttr = Owner.RoleState.GetAttribute(AttributeName.Attack);
                // The base value is overwritten directly rather than through AddModifier as the
                // other attack changes here are.
                attackAttr.BaseValue = Owner.Enemy.RoleState.Attack;
                var hpAttr = Owner.RoleState.GetAttribute(AttributeName.Hp);
                // Only the current hp value is set; the hp attribute's base value is not touched
                // here.
                hpAttr.CurrentValue = Owner.Enemy.RoleState.Hp;
                yield return CastParseEffect();
                yield return castAnimation;
            }
        }

        public override string Description => ConstructDesc(_round);
    }
}
