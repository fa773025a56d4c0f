/*
 * Idle-state action on the board. At level -1 it runs a tutorial: each execution advances
 * GameDef.Get.LevelLearnState and shows that step's learn window. For other levels, curse
 * selection runs first when the mode is not Normal, then PrepareHeritage may offer items kept from
 * a previous run. OnUpdate calls playerM.Idle each frame while _bUpdate is true. StopUpdate and
 * StartUpdate bracket each window, so idling pauses while UI is open and resumes from the window's
 * callback.
 */
using System.Collections.Generic;
using I2.Loc;
using NodeCanvas.Framework;
using UnityEngine;
using RensaNix.SyreTia.Data;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.GameFramework.Christina;
using RensaNix.SyreTia.GameFramework.LoadSave;
using RensaNix.SyreTia.GameFramework.Template;
using RensaNix.SyreTia.Map;
using RensaNix.SyreTia.Role;

namespace RensaNix.SyreTia.Procedure.Moving.Actions
{
    public class MovingIdle : ActionTask
    {
        /// <summary>
        /// Button list for the current learn window. It is rebuilt before each SetWindowActive
        /// call.
        /// </summary>
        private List<ActionDesc> _actions;
        /// <summary>
        /// Gates OnUpdate. It starts true and is not reset in OnExecute, so it keeps whatever the
        /// last window callback left.
        /// </summary>
        private bool _bUpdate = true;
        private Player playerM;
        private ChristinaManager christinaM;
        private LearnUIManager learnUIM;
        private PackListUIManager packUIM;
        private ShowItemUIManager showUIM;
        private DialogUIManager dialogUIM;


        protected override string OnInit()
        {
            playerM = GameDef.Get.Player;
            christinaM = GameManagerEntry.GetManager<ChristinaManager>();
            learnUIM = GameManagerEntry.GetManager<LearnUIManager>();
            packUIM = GameManagerEntry.GetManager<PackListUIManager>();
            showUIM = GameManagerEntry.GetManager<ShowItemUIManager>();
            dialogUIM = GameManagerEntry.GetManager<DialogUIManager>();
            return base.OnInit();
        }

        protected override void OnExecute()
        {
            if (playerM.Level == -1)
            {
                // HP loss is locked throughout the tutorial, except briefly in step 2 below.
                christinaM.PlayerRole.RoleState.LockHpDown = true;
                // The counter is incremented before the checks, so a stored -1 gives step 0 on the
                // first idle and 0 gives step 1. Values above 3 open no window and leave idling
                // running.
                GameDef.Get.LevelLearnState += 1;
                if (GameDef.Get.LevelLearnState == 0)
                {
                    StopUpdate();
                    // Step 0 offers Yes, which leads to JumpToNextLevel and the boss, or No, which
                    // leads to StateOne and then the learn info window.
                    _actions = new List<ActionDesc>
                    {
                        new ActionDesc(JumpToNextLevel, ScriptLocalization.Data_MapInScript_Learn.Yes),
                        new ActionDesc(StateOne, ScriptLocalization.Data_MapInScript_Learn.No)
                    };
                    learnUIM.SetWindowActive(ScriptLocalization.Data_MapInScript_Learn.GoNextLevel, 0, _actions);
                }
                else if (GameDef.Get.LevelLearnState == 1)
                {
                    StopUpdate();
                    ownerBlackboard.SetValue("ReturnIdle", false);
                    _actions = new List<ActionDesc>
                    {
                        new ActionDesc(StartUpdate, ScriptLocalization.Data_MapInScript_Learn.Known),
                    };
                    learnUIM.SetWindowActive(ScriptLocalization.Data_MapInScript_Learn.GoOnContinue, 1, _actions);
                    packUIM.AddItemsNoRepeat(new []{26});
                }
                else if (GameDef.Get.LevelLearnState == 2)
                {
                    StopUpdate();
                    var roleState = christinaM.PlayerRole.RoleState;
                    roleState.LockHpDown = false;
                    // At full HP the lock is lifted, Starve is raised by 5 (subtracting -5) and
                    // UpdateHp(-5) is applied. The lock is then restored, so this is the only
                    // point where the tutorial can change HP.
                    if (roleState.Hp == roleState.MaxHp)
                    {
                        playerM.Starve -= -5;
                        playerM.UpdateHp(-5);
                    }
                    _actions = new List<ActionDesc>
                    {
                        new ActionDesc(StartUpdate, ScriptLocalization.Data_MapInScript_Learn.Known),
                    };
                    learnUIM.SetWindowActive(ScriptLocalization.Data_MapInScript_Learn.GoToUseProps, 0, _actions);
                    packUIM.AddItemsNoRepeat(new []{0, 1001});
                    christinaM.PlayerRole.RoleState.LockHpDown = true;
                }
                else if (GameDef.Get.LevelLearnState == 3)
                {
                    StopUpdate();
                    _actions = new List<ActionDesc>
                    {
                        new ActionDesc(StartUpdate, ScriptLocalization.Data_MapInScript_Learn.Known),
                    };
                    learnUIM.SetWindowActive(ScriptLocalization.Data_MapInScript_Learn.GoToBoss, 0, _actions);
                }
            }
            else if (SingletonBehaviour<LoadSave>.Instance.Unlock.Cmode != (int)Mode.Normal)
            {
                // The curse selection UI calls PrepareHeritage as its completion callback.
                GameDef.Get.CurseIns.InitCursesWithSelectUI(PrepareHeritage);
            }
            else
            {
                PrepareHeritage();
            }
        }

        private void PrepareHeritage()
        {
            GameDef.Get.IsEnableKillMe = true;
            if (GameDef.Get.HeritageIns!=null)
            {
                // Heritage is offered only when it holds any props or equips, its Level equals the
                // player's current level, and the mode is not Hard. If no dialog opens, _bUpdate
                // is left unchanged.
                if ((GameDef.Get.HeritageIns.Props.Count>0 || GameDef.Get.HeritageIns.Equips.Count>0) 
                    && GameDef.Get.HeritageIns.Level == playerM.Level
                    && SingletonBehaviour<LoadSave>.Instance.Unlock.Cmode!=(int)Mode.Hard)
                {
                    StopUpdate();
                    dialogUIM.SetWindowActive(GetHeritage, ScriptLocalization.Data_MapInScript_MovingBeforeIdle.GetHeritage);
                }
            }
        }

        private void GetHeritage()
        {
            var heritage = GameDef.Get.HeritageIns;
            List<int> itemList;
            // The shown list holds equips first, then a -1 entry, then the props.
            itemList = new List<int>(heritage.Equips) { -1 };
            // Extra props are removed from the heritage itself, not only from the shown list. For
            // example, 9 props gives RemoveRange(6, 3), which keeps the first 6.
            if (heritage.Props.Count > 6)
            {
                heritage.Props.RemoveRange(6, heritage.Props.Count - 6);
            }
            itemList.AddRange(heritage.Props);
            itemList.ForEach(x => Debug.Log("#MovingIdle# playerLevel: " + x));
            showUIM.SetCurrentItems(itemList.ToArray(), 0, false, false, false);
            showUIM.SetWindowActive(StartUpdate);
            // The heritage is cleared from the save right after the window opens, before the
            // player closes it.
            SingletonBehaviour<LoadSave>.Instance.CleanHeritageIns();
        }

        protected override void OnUpdate()
        {
            if (_bUpdate)
            {
                playerM.Idle();
            }
        }

        private void StateOne()
        {
            _actions = new List<ActionDesc>
            {
                new ActionDesc(StartUpdate, ScriptLocalization.Data_MapInScript_Learn.Known),
            };
            learnUIM.SetWindowActive(ScriptLocalization.Data_MapInScript_Learn.LearnInfo, 0, _actions);
        }

        private void StopUpdate()
        {
            _bUpdate = false;
        }

        private void StartUpdate()
        {
            _bUpdate = true;
        }

        /// <summary>
        /// Resumes idling, then sets VisitedBoss and sends IdleVisitedBoss so the graph can leave
        /// idle for the boss.
        /// </summary>
        private void JumpToNextLevel()
        {
            StartUpdate();
            ownerBlackboard.SetValue("VisitedBoss", true);
            SendEvent("IdleVisitedBoss");
        }
    }
}
