/*
 * Every _round-th round, destroys all dice on both sides' sites before points are compared. The
 * tips counter shows how many rounds remain until the next trigger and is refreshed at battle
 * start and at each round start. Matching rounds switch to the persistent animation at round start
 * and back to idle at round end. BeforeComparePoint plays a parse effect on each site dice and
 * waits, removes every dice with the Destroy consume type, then waits for both site UIs and the
 * cast animation.
 */
using System.Collections;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Ability.Passive;
using RensaNix.SyreTia.Battle;
using RensaNix.SyreTia.Dice;
using RensaNix.SyreTia.GameFramework.Base;
using UniRx;

namespace RensaNix.SyreTia.Assets.Scripts.Battle.Ability.Passive
{
    public class Passive71 : BasePassiveAbility
    {
        private int _round;

        public override PassiveAbilityType Type => PassiveAbilityType.Passive71;

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(1);
            _round = (int) parameters[0];
        }
        
        protected override void InitOnBattleStart()
        {
            UITipsPassiveAbility.ShowNumTips(true);
            UpdateRoundCount();
        }

        private void UpdateRoundCount()
        {
            var battleManager = GameManagerEntry.GetManager<BattleManager>();
            // Counts down to the trigger. With _round 3, RoundCountUseful 4 gives 3 - 1 - 1 = 1,
            // RoundCountUseful 2 gives 0, and RoundCountUseful 0 gives 2.
            var res = _round - 1 - battleManager.RoundCountUseful % _round;
            UITipsPassiveAbility.SetNumTips(res);
        }
        
        protected override void OnRoundStart()
        {
            UpdateRoundCount();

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
            // Round 0 never matches. With _round 3, rounds 3, 6 and 9 match.
            return battleManager.RoundCount != 0 && battleManager.RoundCount % _round == 0;
        } 

        protected override IEnumerator BeforeComparePoint()
        {
            if (IsMatchRound())
            {
                // With no site dice on either side there is nothing to destroy, so the persistent
                // animation started at round start goes back to idle and the cast is skipped.
                if (Owner.SiteDices.Count + Owner.Enemy.SiteDices.Count == 0)
                {
                    PlayIdleAnimation();
                    yield break;
                }

                var castAnimation = PlayCastAnimation();
                ObservableYieldInstruction<Unit> yieldInstruction = null;
                // Effects start for every dice, but only the instruction from the last effect
                // started is kept and awaited below.
                for (int i = Owner.SiteDices.Count - 1; i >= 0; i--)
                {
                    yieldInstruction = CastParseEffect(Owner.SiteDices[i].GetEffectRoot()).ToYieldInstruction();
                }

                for (int i = Owner.Enemy.SiteDices.Count - 1; i >= 0; i--)
                {
                    yieldInstruction = CastParseEffect(Owner.Enemy.SiteDices[i].GetEffectRoot()).ToYieldInstruction();
                }

                yield return yieldInstruction;

                // Walking from the end keeps the remaining indices valid if RemoveSiteDice shrinks
                // SiteDices.
                for (int i = Owner.SiteDices.Count - 1; i >= 0; i--)
                {
                    Owner.RemoveSiteDice(Owner.SiteDices[i], DiceEntity.DiceConsumeType.Destroy);
                }

                for (int i = Owner.Enemy.SiteDices.Count - 1; i >= 0; i--)
                {
                    Owner.Enemy.RemoveSiteDice(Owner.Enemy.SiteDices[i], DiceEntity.DiceConsumeType.Destroy);
                }

                // Both UI refreshes start before either is awaited, so they run at the same time.
                var ownerUpdateSiteUI = Owner.UIForm.UpdateSiteUI();
                var enemyUpdateSiteUI = Owner.Enemy.UIForm.UpdateSiteUI();

                yield return ownerUpdateSiteUI;
                yield return enemyUpdateSiteUI;

                yield return castAnimation;
            }
        }

        public override string Description => ConstructDesc(_round);
    }
}
