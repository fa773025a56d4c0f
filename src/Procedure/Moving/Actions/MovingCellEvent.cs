using NodeCanvas.Framework;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.Map;

namespace RensaNix.SyreTia.Procedure.Moving.Actions
{
    /// <summary>
    /// Plays the cell the player stopped on, once its info has shown: a treasure cell opens the
    /// item window with the rewards its event rolled, a role-event cell plays the events that
    /// TriggerNodeEvent handed to EventManager. With FromBattle the item window opens with the
    /// drops ProcedureLeaveBattle put in it. The action ends when the window or the events are
    /// done.
    /// </summary>
    public class MovingCellEvent : ActionTask
    {
        public bool FromBattle;

        private ShowItemUIManager showUIM;
        private EventManager eventM;

        protected override string OnInit()
        {
            showUIM = GameManagerEntry.GetManager<ShowItemUIManager>();
            eventM = GameManagerEntry.GetManager<EventManager>();
            return base.OnInit();
        }

        protected override void OnExecute()
        {
            var cell = ownerBlackboard.GetValue<SpriteListEnum>("mySpriteListEnum");
            if (FromBattle)
            {
                showUIM.SetWindowActive(End);
            }
            else if (cell == SpriteListEnum.ShowItemCell)
            {
                var nodeEvent = BoardManager.GetCurrentNode().nodeEvent;
                // Cell treasures count against the level's equipment drops, as battle drops do.
                showUIM.SetCurrentItems(nodeEvent.otherParams,
                    UnityEngine.Random.Range(GameDef.Get.TreasureCoins[0], GameDef.Get.TreasureCoins[1]),
                    nodeEvent.bGolden, true, nodeEvent.bGolden);
                showUIM.SetWindowActive(End);
            }
            else if (cell == SpriteListEnum.RoleEventCell)
            {
                eventM.PlayEvent(End);
            }
            else
            {
                End();
            }
        }

        private void End()
        {
            EndAction(true);
        }
    }
}
