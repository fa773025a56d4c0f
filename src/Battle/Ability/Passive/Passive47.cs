/*
 * On even-numbered rounds, destroys every enemy site dice whose point is above a threshold before
 * points are compared. The owner then gets a round modifier on PhysicalDamageTaken that scales
 * with how many dice were destroyed. The same parity test drives the persist animation at round
 * start and the return to idle at round end, so the visual state tracks the active rounds.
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

    public class Passive47: BasePassiveAbility
    {
        private int _pointThreshold;
        /// <summary>
        /// Amount added per destroyed dice; the description shows it as an absolute percent.
        /// </summary>
        private float _damageTaken;

        public override PassiveAbilityType Type => PassiveAbilityType.Passive47;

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
            // A RoundCount of 2, 4 or 6 matches; odd rounds leave the ability idle.
            return battleManager.RoundCount % 2 == 0;
        }

        protected override IEnumerator BeforeComparePoint()
        {
            if (!IsMatchRound())
            {
                yield break;
            }

            // Strictly above: with a threshold of 4, points 5 and 6 are removed and 4 stays. The
            // list is materialised so that later removals do not change it.
            var removeDices = Owner.Enemy.SiteDices.Where(dice => dice.Point > _pointThreshold).ToList();
            if (removeDices.Count != 0)
            {
                var castAnimation = PlayCastAnimation();
                var count = removeDices.Count;

                // Every selected dice gets its effect started, and the coroutine waits only on the
                // one created last.
                ObservableYieldInstruction<Unit> yieldInstruction = null;
                foreach (var dice in removeDices)
                {
                    yieldInstruction = CastParseEffect(dice.GetEffectRoot()).ToYieldInstruction();
                }
                yield return yieldInstruction;

                // Destruction follows the effects, so the effects play on dice that still exist.
                foreach (var dice in removeDices)
                {
                    Owner.Enemy.RemoveSiteDice(dice, DiceEntity.DiceConsumeType.Destroy);
                }

                var physicalDamageTaken = Owner.RoleState.GetAttribute(AttributeName.PhysicalDamageTaken);
                // The modifier uses _damageTaken times the count; for example, 0.05 with four dice
                // gives 0.2.
                var modifier = new AttributeModifier(0f, _damageTaken * count, Modifier.Persistent);
                physicalDamageTaken.AddModifier(ModifierType.Round, modifier);

                // The UI update is started before the cast animation is awaited, and each is then
                // awaited in turn.
                var updateSiteUI = Owner.Enemy.UIForm.UpdateSiteUI();
                yield return castAnimation;
                yield return updateSiteUI;
            }
        }

        public override string Description => ConstructDesc(_pointThreshold, ToAbsPercent(_damageTaken));
    }
}
