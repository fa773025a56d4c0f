/*
 * On odd-numbered rounds, destroys every enemy site dice whose point is below a threshold before
 * points are compared. The owner then gets a round modifier on PhysicalDamageTaken that grows with
 * the number of dice destroyed. OnRoundStart and OnRoundEnd use the same round-parity test, so the
 * persist animation shows only while the ability is active.
 */
namespace RensaNix.SyreTia.Battle.Ability.Passive
{
    using System.Collections;
    using System.Linq;
    using UniRx;
    using UnityEngine;
    using RensaNix.SyreTia.Ability;
    using RensaNix.SyreTia.Ability.Passive;
    using RensaNix.SyreTia.Dice;
    using RensaNix.SyreTia.GameFramework.Base;
    using RensaNix.SyreTia.Role;

    public class Passive46: BasePassiveAbility
    {
        private int _pointThreshold;
        /// <summary>
        /// Per-dice amount, multiplied by the number of destroyed dice; the description shows it as
        /// an absolute percent.
        /// </summary>
        private float _damageTaken;

        public override PassiveAbilityType Type => PassiveAbilityType.Passive46;

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(2);
            _pointThreshold = (int)parameters[0];
            _damageTaken = parameters[1];
        }

        protected override void OnBattleStart()
        {
            UITipsPassiveAbility.SetNumTips(_pointThreshold);
            UITipsPassiveAbility.ShowNumTips();
        }

        protected override void OnRoundStart()
        {
            if (IsMatchRound())
            {
                PlayPersistAnimation();
            }
        }

        protected override IEnumerator OnRoundEnd()
        {
            if (IsMatchRound())
            {
                PlayIdleAnimation();
            }
            yield break;
        }

        private bool IsMatchRound()
        {
            var battleManager = GameManagerEntry.GetManager<BattleManager>();
            // A RoundCount of 1, 3 or 5 matches; 2 or 4 does not.
            return battleManager.RoundCount % 2 == 1;
        }

        protected override IEnumerator BeforeComparePoint()
        {
            if (!IsMatchRound())
            {
                yield break;
            }

            // The comparison is strict: with a threshold of 3, points 1 and 2 are removed and 3
            // stays. ToList takes a snapshot, so removing dice below does not disturb this
            // collection.
            var removeDices = Owner.Enemy.SiteDices.Where(dice => dice.Point < _pointThreshold).ToList();
            if (removeDices.Count != 0)
            {
                var castAnimation = PlayCastAnimation();
                // The count is captured before destruction because it scales the modifier.
                var count = removeDices.Count;

                ObservableYieldInstruction<Unit> yieldInstruction = null;
                // An effect is started on every dice, and the coroutine waits only on the one
                // created last.
                foreach (var dice in removeDices)
                {
                    yieldInstruction = CastParseEffect(dice.GetEffectRoot()).ToYieldInstruction();
                }
                yield return yieldInstruction;

                // Dice are destroyed only after the effects have played on them.
                foreach (var dice in removeDices)
                {
                    Owner.Enemy.RemoveSiteDice(dice, DiceEntity.DiceConsumeType.Destroy);
                }

                var physicalDamageTaken = Owner.RoleState.GetAttribute(AttributeName.PhysicalDamageTaken);
                // The second argument is _damageTaken times the count; for example, 0.1 with three
                // dice gives 0.3.
                var modifier = new AttributeModifier(0f, _damageTaken * count, Modifier.Persistent);
                physicalDamageTaken.AddModifier(ModifierType.Round, modifier);

                // The site UI refresh starts before the cast animation, started earlier, is
                // awaited, so both run before each is awaited in turn.
                var updateSiteUI = Owner.Enemy.UIForm.UpdateSiteUI();
                yield return castAnimation;
                yield return updateSiteUI;
            }
        }

        public override string Description => ConstructDesc(_pointThreshold, ToAbsPercent(_damageTaken));
    }
}
