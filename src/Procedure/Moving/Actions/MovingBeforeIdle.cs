/*
 * Decides what follows on the board before the player goes idle and writes the outcome to
 * blackboard keys the graph branches on. The checks run in order: a queued monster starts a battle
 * and sets EndAction to true. Otherwise HP at or below 0 sets MovingDie. Otherwise a non-empty
 * path sets BeforeMoving to 0 so movement continues. Failing all three, BeforeMoving stays 1, the
 * camera is freed, and a starvation dialog may lead to a random negative event before the action
 * ends.
 */
using System;
using I2.Loc;
using NodeCanvas.Framework;
using UnityEngine;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.GameFramework.Christina;
using RensaNix.SyreTia.Map;
using RensaNix.SyreTia.Utility;

namespace RensaNix.SyreTia.Procedure.Moving.Actions
{
    public class MovingBeforeIdle : ActionTask
    {
        private Player playerM;
        private ControlDayTime controlM;
        private SyreTia.Battle.BattleManager battleM;
        private BoardManager boardM;
        private MovingCamera cameraM;
        private ChristinaManager christinaM;
        
        private DialogUIManager dialogUIM;
        private MainEventUIManager mainUIM;

        
        protected override string OnInit()
        {
            playerM = GameDef.Get.Player;
            controlM = GameManagerEntry.GetManager<ControlDayTime>();
            battleM = GameManagerEntry.GetManager<SyreTia.Battle.BattleManager>();
            boardM = GameManagerEntry.GetManager<BoardManager>();
            cameraM = GameDef.Get.Camera;
            christinaM = GameManagerEntry.GetManager<ChristinaManager>();
            dialogUIM = GameManagerEntry.GetManager<DialogUIManager>();
            mainUIM = GameManagerEntry.GetManager<MainEventUIManager>();
            return base.OnInit();
        }

        protected override void OnExecute()
        {
            boardM.CleanCurrentNodeSprite();
            
            var list = GameDef.Get.ContinueMonsters;
            // EndAction is reset on every run, so only the battle branch below leaves it true.
            ownerBlackboard.SetValue("EndAction", false);
            if (list != null && list.Count != 0 && !GameDef.Get.IsAvoidBattle)
            {
                // Only the first queued monster is fought. Removing it from the shared list makes
                // the next pass take the following monster, until the list is empty.
                battleM.BattleMonsters.Clear();
                battleM.BattleMonsters.Add(list[0]);
                list.RemoveAt(0);
                controlM.EnterBattle();
                ownerBlackboard.SetValue("EndAction", true);
                EndAction(true);
                return;
            }

            if (christinaM.Player.Hp <= 0)
            {
                ownerBlackboard.SetValue("MovingDie", true);
                EndAction(true);
                return;
            }
            
            // BeforeMoving starts at 1 and is lowered to 0 only when the player still has a path
            // to walk.
            ownerBlackboard.SetValue("BeforeMoving", 1);
            if (playerM.GetPathCount() != 0)
            {
                ownerBlackboard.SetValue("BeforeMoving", 0);
                EndAction(true);
                return;
            }

            cameraM.EnableMove();
            // The starvation dialog appears only when Starve is at or below 0, no event seed is
            // pending, and the current node is neither a boss node nor one with a null parent. Any
            // other case ends immediately.
            if (playerM.Starve <= 0 && boardM.EvtSeed == 0
                && !BoardManager.GetCurrentNode().bBoss
                && BoardManager.GetCurrentNode().parent != null)
            {
                dialogUIM.SetWindowActive(ShowEvent, ScriptLocalization.Data_MapInScript_MovingBeforeIdle.Starve);
            }
            else
            {
                End();
            }
        }

        public void ShowEvent()
        {
            // At level -1 no starvation event is shown and the action simply ends.
            if (playerM.Level != -1)
            {
                var eventID = boardM.LevelData.AfterStarveEvents[
                    ZzRandom.Range(0, boardM.LevelData.AfterStarveEvents.Count)];
                var eventM = GameManagerEntry.GetManager<EventManager>();
                // The negative-event hook is invoked, if set, before the event window opens, and
                // closing that window calls End.
                eventM.OnEnterNegativeEvt?.Invoke();
                mainUIM.SetWindowActive(End, eventID);
            }
            else
            {
                End();
            }
        }

        public void End()
        {
            EndAction(true);
        }
    }
}
