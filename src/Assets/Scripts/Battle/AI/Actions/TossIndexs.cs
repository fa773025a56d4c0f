/*
 * Tosses the monster's usable hand dice at the positions listed in DiceIndexs, after checking that
 * the largest position exists in the hand. Each selection is awaited. The coroutine ends the
 * action when it completes and is disposed when the node stops.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using RensaNix.SyreTia.AI.Actions;
using RensaNix.SyreTia.Battle.Utility;
using RensaNix.SyreTia.Dice;
using UniRx;

namespace RensaNix.SyreTia.Assets.Scripts.Battle.AI.Actions
{
    public class TossIndexs : BaseAIAction
    {
        /// <summary>
        /// Positions into UsableHandDices. The array must be non-null and non-empty, since Max
        /// throws on an empty sequence.
        /// </summary>
        public int[] DiceIndexs;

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
            var max = DiceIndexs.Max();
            // With 3 usable dice, any index of 3 or more logs an error and ends the action with
            // nothing tossed.
            if (_monsterEntity.UsableHandDices.Count <= max)
            {
                Debug.LogError($"Can't not find Index {max}");
                yield break;
            }

            // Dice come out in hand order, not array order: indices 2, 0 toss the dice at 0 and
            // then the dice at 2. A repeated index selects its dice once.
            var dices = _monsterEntity.UsableHandDices.Where((dice, index) => DiceIndexs.Contains(index)).ToList();
            for (var i = 0; i < dices.Count && _monsterEntity.CanTossDice(); i++)
            {
                yield return _monsterEntity.SelectDiceByAI(dices[i]);
            }
        }

        protected override string info => string.Format("扔出{0}卡牌",
            ArrayUtility.PrintInt(DiceIndexs.ToList()));
    }
}
