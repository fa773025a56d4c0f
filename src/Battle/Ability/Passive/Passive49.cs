/*
 * Each time the owner takes a physical effect, adds a modifier to the owner's PhysicalDamageTaken
 * attribute, with this ability's amount as the first argument, and starts a cast animation and
 * effect.
 */
namespace RensaNix.SyreTia.Battle.Ability.Passive
{
    using System.Collections;
    using UniRx;
    using RensaNix.SyreTia.Ability;
    using RensaNix.SyreTia.Ability.Passive;
    using RensaNix.SyreTia.Role;

    public class Passive49: BasePassiveAbility
    {
        private int _damageTaken;

        public override PassiveAbilityType Type => PassiveAbilityType.Passive49;

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(1);
            _damageTaken = (int)parameters[0];
        }

        protected override IEnumerator OnTakePhysicalEffect(int effect)
        {
            var physicalDamageTaken = Owner.RoleState.GetAttribute(AttributeName.PhysicalDamageTaken);
            // Each hit adds another modifier of this kind under ModifierType.Round, built with
            // Modifier.CurrentRound.
            var modifier = new AttributeModifier(_damageTaken, 0f, Modifier.CurrentRound);
            physicalDamageTaken.AddModifier(ModifierType.Round, modifier);
            // The animation and effect are started but not awaited, so the coroutine ends at once
            // and the hit handling goes on without waiting.
            PlayCastAnimation();
            CastParseEffect().ToYieldInstruction();
            yield break;
        }

        public override string Description => ConstructDesc(ToAbsInt(_damageTaken));
    }
}
