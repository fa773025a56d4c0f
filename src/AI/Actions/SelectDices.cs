/*
 * Behaviour-tree action that has the monster select a set number of usable hand dice, choosing
 * each dice by smallest point, by largest point or at random. OnExecute runs ActionCoroutine as a
 * UniRx observable and ends the action when the coroutine completes. OnStop disposes that
 * subscription, so a node that is interrupted stops choosing dice. Each selection is awaited
 * before the next one starts.
 */
using System;
using System.Collections;
using RensaNix.SyreTia.AI;
using RensaNix.SyreTia.AI.Actions;
using RensaNix.SyreTia.Battle.AI;
using RensaNix.SyreTia.Utility;
using UniRx;

namespace RensaNix.SyreTia.AI.Actions
{
    public class SelectDices : BaseAIAction
    {
        /// <summary>
        /// How many dice to select, 2 by default. If fewer usable dice are in hand, none are
        /// selected at all.
        /// </summary>
        public int SelectedDiceAmount = 2;
        public AIConstant.TossDiceOrder DiceOrder;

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
            var amount = SelectedDiceAmount;
            // With SelectedDiceAmount 2 and only one usable dice, this test fails and the action
            // ends with no dice selected.
            if (_monsterEntity.UsableHandDices.Count >= amount)
            {
                switch (DiceOrder)
                {
                    case AIConstant.TossDiceOrder.FromMinToMax:
                        // The loop also stops early once CanTossDice turns false, so fewer than
                        // amount dice may be selected.
                        while (amount > 0 && CanTossDice())
                        {
                            yield return _monsterEntity.SelectDiceByAI(GetMinPointUsableHandCard());
                            amount--;
                        }

                        break;
                    case AIConstant.TossDiceOrder.FromMaxToMin:
                        while (amount > 0 && CanTossDice())
                        {
                            yield return _monsterEntity.SelectDiceByAI(GetMaxPointUsableHandCard());
                            amount--;
                        }

                        break;
                    case AIConstant.TossDiceOrder.Random:
                        while (amount > 0 && CanTossDice())
                        {
                            // The hand list is read again on every pass, so the random index is
                            // drawn against the current count.
                            var dices = _monsterEntity.UsableHandDices;
                            var index = ZzRandom.Range(0, dices.Count);
                            yield return _monsterEntity.SelectDiceByAI(dices[index]);
                            amount--;
                        }

                        break;
                }
            }
        }
    }
}
