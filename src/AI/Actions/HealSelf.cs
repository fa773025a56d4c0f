/*
 * Behaviour-tree action that makes the enemy play usable hand dice whose ability evaluation
 * reports positive self healing. The coroutine runs as a UniRx observable that ends the task on
 * completion, and OnStop disposes it to halt an interrupted run.
 */
using System.Collections;
using NodeCanvas.BehaviourTrees;
using NodeCanvas.Framework;
using UniRx;

namespace RensaNix.SyreTia.AI.Actions
{
    //治疗自己
    public class HealSelf : BaseAIAction
    {
        private System.IDisposable _disposable;

        protected override void OnExecute()
        {
            base.OnExecute();
            _disposable = ActionCoroutine().ToObservable().DoOnCompleted(EndAction).Subscribe();
        }

        protected override void OnStop()
        {
            _disposable?.Dispose();
        }

        protected override IEnumerator ActionCoroutine()
        {
            //1.提取Battle的所有治疗牌
            var usableHandCards = _monsterEntity.UsableHandDices;
            // Walking from the end keeps unvisited indices valid if selecting a die removes it
            // from this list; the loop stops as soon as tossing is no longer allowed.
            for (int i = usableHandCards.Count - 1; i >= 0 && CanTossDice(); i--)
            {
                if (usableHandCards[i].DiceAbility.RuntimeAbility.Evaluation.SelfHp > 0)
                {
                    yield return _monsterEntity.SelectDiceByAI(usableHandCards[i]);
                }
            }
        }

        protected override string info => "治疗";
    }
}
