/*
 * Runs when the player lands on a cell. It generates and saves an event seed, updates the current
 * node, and plays the animation before the sentences. In End it shows the cell info and stores the
 * returned SpriteListEnum as mySpriteListEnum on the blackboard. It then sets or clears the Steam
 * treasure, battle and gain states from the cell type and the node's event. Plain walk cells clear
 * the seed again.
 */
using NodeCanvas.Framework;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.Map;

namespace RensaNix.SyreTia.Procedure.Moving.Actions
{
    public class MovingShowCellInfo : ActionTask
    {
        private Player playerM;
        private BoardManager boardM;
        
        protected override string OnInit()
        {
            playerM = GameDef.Get.Player;
            boardM = GameManagerEntry.GetManager<BoardManager>();
            return base.OnInit();
        }

        protected override void OnExecute()
        {
            boardM.GenerateEvtSeedAndSave();
            boardM.CheckAndChangeCurrentNode();
            
            playerM.PlayAnimBeforeShowSentences(End);
        }

        private void End()
        {
            var enumType = playerM.ShowCellInfo();
            ownerBlackboard.SetValue("mySpriteListEnum", enumType);
            
            if (enumType == SpriteListEnum.WalkCell)
            {
                boardM.CleanEvtSeedAndSave();
            }
            
            if (enumType == SpriteListEnum.ShowItemCell)
            {
                SteamUtils.UpdateTreasureState();
                // TreasureCounter increases once for each show-item cell reached.
                GameDef.Get.TreasureCounter++;
            }
            else
            {
                SteamUtils.CleanTreasureState();
            }
            
            var nodeEvent = BoardManager.GetCurrentNode().nodeEvent;
            
            // Battle state is set for battle cells, and also for random node events whose first
            // parameter equals StarveToMonsterOrNoEvent.
            if (enumType == SpriteListEnum.BattleCell || 
                (nodeEvent.bRandom && (int) nodeEvent.otherParams[0] == (int)RoleEventEnum.StarveToMonsterOrNoEvent))
            {
                SteamUtils.UpdateBattleState();
            }
            else
            {
                SteamUtils.CleanBattleState();
            }

            // Gain state is set only for role-event cells whose first event parameter is 4. Every
            // other cell clears it.
            if (enumType == SpriteListEnum.RoleEventCell && nodeEvent.otherParams[0] == 4)
            {
                SteamUtils.UpdateGainState();
            }
            else
            {
                SteamUtils.CleanGainState();
            }
            
            EndAction(true);
        }
    }
}
