/*
 * Casts only while the owner's armor is below a configured threshold. When it does, it applies a
 * true effect of the configured hp amount to the owner; otherwise it just removes the highlight.
 * ParseParameters must run first, since the check and the effect read the values it stores.
 */
using UniRx;
using RensaNix.SyreTia.Ability;

namespace RensaNix.SyreTia.Assets.Scripts.Battle.Ability.Dice
{
    public class DiceAbility67 : BaseDiceAbility
    { 
        private int _armorThreshold;

        private int _hp;

        public override DiceAbilityType Type { get { return DiceAbilityType.DiceAbility67; } }

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(2);

            // parameters[0] is the armor threshold and parameters[1] the hp amount; the int cast
            // drops any fraction.
            _armorThreshold = (int)parameters[0];
            _hp = (int)parameters[1];
        }

        public override void CheckProbabilityAfterToss()
        {
            IsCastable = true;
        }

        protected override System.Collections.IEnumerator CastCoroutine(Role.RoleEntity caster, Role.RoleEntity receiver)
        {
            var armor = Owner.RoleState.Armor;
            // With a threshold of 5, armor of 5 or more skips the effect, while armor of 4 lets it
            // through.
            if (armor >= _armorThreshold)
            {
                yield return AnimateUnhighlight();
                yield break;
            }

            // The cast animation starts before the effect and is awaited after it, so the two play
            // together.
            var anim = AnimateCast();
            yield return CastParseEffect(GetEffectTarget(RensaNix.SyreTia.Ability.Effects.EffectTarget.Owner, null),
                () => { Owner.TakeTrueEffect(_hp); }).ToYieldInstruction();
            yield return anim;
        }

        public override string Desc => ConstructDesc(_armorThreshold, ToAbsInt(_hp));
    }
}
