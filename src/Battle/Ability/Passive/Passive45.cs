/*
 * Counts down a configured number of round ends and then forces the battle to end by sending the
 * "RunAway" event to the main procedure. The countdown is reset when the battle starts and is
 * shown on the passive's number tip, which is updated on every round end. When the counter reaches
 * zero, the cast animation plays before the event is sent.
 */
namespace RensaNix.SyreTia.Battle.Ability.Passive
{
    using System.Collections;
    using RensaNix.SyreTia.Ability;
    using RensaNix.SyreTia.Ability.Passive;
    using RensaNix.SyreTia.Procedure.Main;
    using RensaNix.SyreTia.GameFramework.Base;

    public class Passive45: BasePassiveAbility
    {
        private int _round;
        /// <summary>
        /// Remaining round ends before the escape fires; it is reset from _round each battle.
        /// </summary>
        private int _roundCounter;

        public override PassiveAbilityType Type => PassiveAbilityType.Passive45;

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(1);
            _round = (int)parameters[0];
        }

        protected override void OnBattleStart()
        {
            _roundCounter = _round;
            UITipsPassiveAbility.SetNumTips(_roundCounter);
            UITipsPassiveAbility.ShowNumTips();
        }

        protected override IEnumerator OnRoundEndClear()
        {
            // With _round = 3, the counter reads 2, 1 and then 0 on the third round end, which
            // triggers the escape. Later round ends take it below zero, so it fires once per
            // battle. A _round of zero or less never reaches zero here.
            _roundCounter--;
            UITipsPassiveAbility.SetNumTips(_roundCounter);
            if (_roundCounter == 0)
            {
                yield return PlayCastAnimation();
                var procedureManager = GameManagerEntry.GetManager<MainProcedureManager>();
                procedureManager.ProcedureOwner.SendEvent("RunAway");
                // Each null yield holds the coroutine open for one more step after the event is
                // sent.
                yield return null;
                yield return null;
            }
        }

        public override string Description => ConstructDesc(_round);
    }
}
