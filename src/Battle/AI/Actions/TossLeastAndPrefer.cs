/*
 * Tosses up to Count monster dice one at a time. Each toss takes a usable dice with ability
 * DiceAbilityId when one exists, and otherwise the first usable dice in hand. Each selection is
 * awaited. The coroutine ends the action when it completes and is disposed when the node stops.
 */
using System;
using System.Collections;
using RensaNix.SyreTia.AI.Actions;
using RensaNix.SyreTia.Dice;
using RensaNix.SyreTia.Utility;
using UniRx;
using System.Linq;

namespace RensaNix.SyreTia.Battle.AI.Actions
{
    public class TossLeastAndPrefer : BaseAIAction
    {
        public int Count;
        public int DiceAbilityId;

        #region LifeCycle

        private IDisposable _disposable;

        protected override void OnExecute()
        {
            base.OnExecute();
            _disposable = ActionCoroutine().ToObservable().DoOnCompleted(EndAction).Subscribe();
        }

        protected override void OnStop()
        {
            _disposable?.Dispose();
        }

        #endregion


        protected override IEnumerator ActionCoroutine()
        {
            // Each pass first checks whether the monster can still toss and stops the loop if not.
            for (var i = 0; i < Count; i++)
            {
                if (!_monsterEntity.CanTossDice()) break;
                // Queried again on each pass, so dice tossed earlier are reflected.
                var preferDices = _monsterEntity.UsableHandDices.Where(dice => dice.DiceAbility.Id == DiceAbilityId)
                    .ToList();
                DiceEntity diceEntity = null;
                if (preferDices.Count != 0)
                {
                    // Among several preferred dice, the first in hand order is taken.
                    diceEntity = preferDices[0];
                }
                else
                {
                    diceEntity = _monsterEntity.UsableHandDices[0];
                }

                yield return _monsterEntity.SelectDiceByAI(diceEntity);
            }
        }

        protected override string info => $"最少出{Count}张，优先出{DiceAbilityId}技能";
    }
}
