/*
 * After points are compared, if the total number of site dice on both sides exceeds a threshold,
 * both roles are hit once per dice. Each pass hits the owner and then the enemy, stopping as soon
 * as either is dead.
 */
namespace RensaNix.SyreTia.Battle.Ability.Passive
{
    using System.Collections;
    using UniRx;
    using RensaNix.SyreTia.Ability;
    using RensaNix.SyreTia.Ability.Passive;

    public class Passive50: BasePassiveAbility
    {
        private int _countThreshold;
        private int _damage;

        public override PassiveAbilityType Type => PassiveAbilityType.Passive50;

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(2);
            _countThreshold = (int)parameters[0];
            _damage = (int)parameters[1];
        }

        protected override IEnumerator AfterComparePoint()
        {
            // The count is taken once; for example, 2 owner dice and 3 enemy dice give 5 passes
            // when the threshold is 4.
            var count = Owner.SiteDices.Count + Owner.Enemy.SiteDices.Count;
            if (count > _countThreshold)
            {
                var castAnimation = PlayCastAnimation();
                for (int i = 0; i < count; i++)
                {
                    // The self-hit is started without waiting, and only the enemy hit is awaited.
                    // The two therefore overlap, and the death check runs after both have been
                    // issued.
                    CastParseEffect(Owner.UIForm.EffectRoot, () =>
                    {
                        Owner.CastPhysicalEffect(Owner, _damage);
                    }).ToYieldInstruction();
                    yield return CastParseEffect(Owner.Enemy.UIForm.EffectRoot, () =>
                    {
                        Owner.CastPhysicalEffect(Owner.Enemy, _damage);
                    }).ToYieldInstruction();
                    if (Owner.IsDead() || Owner.Enemy.IsDead())
                    {
                        // Leaving on a death skips the remaining passes and the wait on the cast
                        // animation.
                        yield break;
                    }
                }
                yield return castAnimation;
            }
        }

        public override string Description => ConstructDesc(_countThreshold, ToAbsInt(_damage));
    }
}
