/*
 * Prepares the world side for a battle and ends at once. It seeds board events, increments the
 * battle counter, enables the kill-me flag and registers an Hp listener on the player role so the
 * event manager can detect recovery. It then disables the day-time camera half a second later.
 */
using System;
using NodeCanvas.Framework;
using NodeCanvas.StateMachines;
using UniRx;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.GameFramework.Christina;
using RensaNix.SyreTia.Map;
using RensaNix.SyreTia.Role;

namespace RensaNix.SyreTia.Procedure.EnterBattle
{
    public class EnterBattle : ActionTask<FSMOwner>
    {
        private ChristinaManager chrisM;
        private ControlDayTime controlM;
        private BoardManager boardM;
        private EventManager eventM;

        protected override string OnInit()
        {
            boardM = GameManagerEntry.GetManager<BoardManager>();
            chrisM = GameManagerEntry.GetManager<ChristinaManager>();
            controlM = GameManagerEntry.GetManager<ControlDayTime>();
            eventM = GameManagerEntry.GetManager<EventManager>();
            return base.OnInit();
        }

        protected override void OnExecute()
        {
            boardM.InitEvtSeed();
            // BattleCounter grows by one on every entry, e.g. from 2 to 3 for the third battle.
            GameDef.Get.BattleCounter++;
            GameDef.Get.IsEnableKillMe = true;
            // + 監聽生命值變化以偵測回血
            var attr = chrisM.PlayerRole.RoleState.GetAttribute(AttributeName.Hp);
            // A listener is added on each entry and nothing here removes it.
            attr.AddListener(eventM.DetectRecoverHp);

            // + 關閉攝影機於戰鬥
            Observable.Timer(TimeSpan.FromSeconds(0.5f)).Subscribe(_ => { controlM.DisableCamera(); });

            EndAction(true);
        }
    }
}
