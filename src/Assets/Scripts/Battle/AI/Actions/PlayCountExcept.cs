/*
 * Tosses up to Count usable monster dice whose loader type differs from ExceptLoaderType,
 * sequencing the tosses by Order. Each selection is awaited. The coroutine ends the action when it
 * completes and is disposed when the node stops.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using RensaNix.SyreTia.AI.Actions;
using RensaNix.SyreTia.Battle.AI;
using RensaNix.SyreTia.Dice;
using RensaNix.SyreTia.Utility;
using UniRx;

namespace RensaNix.SyreTia.Assets.Scripts.Battle.AI.Actions
{
    public class PlayCountExcept : BaseAIAction
    {
        #region FieldAndProperty

        public int Count;
        public AIConstant.TossDiceOrder Order;
        public DiceLoaderType ExceptLoaderType;

        #endregion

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
            // Take runs before any ordering, so Order only sequences the first Count eligible dice
            // in hand order. Example: hand points 5, 1, 3 with Count 2 and FromMinToMax take 5 and
            // 1, then toss 1 and then 5.
            var dices = _monsterEntity.UsableHandDices.Where(dice => dice.LoaderType != ExceptLoaderType).Take(Count)
                .ToList();
            while (dices.Count > 0 && _monsterEntity.CanTossDice())
            {
                var dice = GetDiceByOrder(dices, Order);
                // Removing the chosen dice stops it from being picked again and lets the loop end
                // when the snapshot is empty.
                dices.Remove(dice);
                yield return _monsterEntity.SelectDiceByAI(dice);
            }
        }

        protected override string info => string.Format("扔{0}张卡牌{1},排除{2}", Count, Order, ExceptLoaderType);
    }
}
