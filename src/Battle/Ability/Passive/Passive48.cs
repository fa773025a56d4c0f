/*
 * When the owner loses the round's settlement by a narrow margin, a physical effect is cast on the
 * enemy at round end. The margin is measured as the absolute compare point against a threshold,
 * which is shown on the number tip from battle start.
 */
namespace RensaNix.SyreTia.Battle.Ability.Passive
{
    using System.Collections;
    using UnityEngine;
    using RensaNix.SyreTia.Ability;
    using RensaNix.SyreTia.Ability.Passive;

    public class Passive48: BasePassiveAbility
    {
        private int _pointThreshold;
        private int _enemyHp;

        public override PassiveAbilityType Type => PassiveAbilityType.Passive48;

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(2);
            _pointThreshold = (int)parameters[0];
            _enemyHp = (int)parameters[1];
        }

        protected override void InitOnBattleStart()
        {
            UITipsPassiveAbility.SetNumTips(_pointThreshold);
            UITipsPassiveAbility.ShowNumTips();
        }

        protected override IEnumerator OnRoundEnd()
        {
            if (Owner.IsSettleLose())
            {
                var comparePoint = Owner.GetComparePoint();
                // The test is strict: with a threshold of 3, a compare point of -2 fires and -3
                // does not.
                if (Mathf.Abs(comparePoint) < _pointThreshold)
                {
                    var castAnimation = PlayCastAnimation();
                    // The enemy effect is applied inside the callback and awaited before the cast
                    // animation.
                    yield return CastParseEffect(Owner.Enemy.UIForm.EffectRoot, () =>
                    {
                        Owner.CastPhysicalEffect(Owner.Enemy, _enemyHp);
                    });
                    yield return castAnimation;
                }
            }
        }

        public override string CompareDesc(BasePassiveAbility other, CompareType type)
        {
            // The explicit cast throws InvalidCastException unless other is also a Passive48. Both
            // parameters are compared pairwise by the given CompareType.
            var passive48 = (Passive48)other;
            return ConstructDesc(CompareInt(type, _pointThreshold, passive48._pointThreshold),
                CompareAbsInt(type, _enemyHp, passive48._enemyHp));
        }

        public override string Description => ConstructDesc(_pointThreshold, ToAbsInt(_enemyHp));
    }
}
