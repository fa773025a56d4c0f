/*
 * Top-level option menu window. Awake finds its five buttons by name and wires each one to a
 * handler. OnEnter decides from the current battle and game state whether the give-up and
 * restart-battle buttons are visible. The handlers open Settings on top of this window, go back,
 * load the start scene, kill the player, or send the RestartBattle event to the main procedure;
 * the last two also close this window.
 */
using UnityEngine;
using UnityEngine.UI;
using RensaNix.SyreTia.Audio;
using RensaNix.SyreTia.Battle;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.GameFramework.Christina;
using RensaNix.SyreTia.GameFramework.LoadSave;
using RensaNix.SyreTia.GameFramework.Template;
using RensaNix.SyreTia.Load;
using RensaNix.SyreTia.Map;
using RensaNix.SyreTia.Procedure.Main;
using RensaNix.SyreTia.Role;
using RensaNix.SyreTia.Utility;

namespace RensaNix.SyreTia.OptionMenu.UI
{
    public class UIFormOptionMenu : OptionMenuUIForm
    {
        private Button _buttonSettings;
        private Button _buttonQuit;
        private Button _buttonBack;
        private Button _buttonGiveUp;
        private Button _buttonRestartBattle;

        public override string FormName { get; } = OptionMenuConsts.OptionMenuUIFormName.OptionMenu;

        private void Awake()
        {
            // Each button is found by its child name anywhere below this form, so the prefab must
            // keep these names.
            _buttonSettings = transform.RecursiveFind("ButtonSettings").GetComponent<Button>();
            _buttonQuit = transform.RecursiveFind("ButtonQuit").GetComponent<Button>();
            _buttonBack = transform.RecursiveFind("ButtonBack").GetComponent<Button>();
            _buttonGiveUp = transform.RecursiveFind("ButtonGiveUp").GetComponent<Button>();
            _buttonRestartBattle = transform.RecursiveFind("ButtonRestartBattle").GetComponent<Button>();

            _buttonSettings.onClick.AddListener(OpenSettingsUI);
            _buttonQuit.onClick.AddListener(QuitGame);
            _buttonBack.onClick.AddListener(GoBack);
            _buttonGiveUp.onClick.AddListener(GiveUp);
            _buttonRestartBattle.onClick.AddListener(RestartBattle);
        }

        protected override void OnEnter()
        {
            ChristinaManager christinaManager = GameManagerEntry.GetManager<ChristinaManager>();
            RoleState playerState = christinaManager.PlayerRole.RoleState;
            BattleManager battle = GameManagerEntry.GetManager<BattleManager>();


            // Give up is offered only when BuildUpUIManager's panel is closed and GameDef enables
            // it; inside a battle, the battle must also allow a restart. For example, in a battle
            // with CanRestartBattle false, the button hides even if the other two conditions hold.
            var showGiveUp = 
                !GameManagerEntry.GetManager<BuildUpUIManager>().gameObject.activeSelf &&
                GameDef.Get.IsEnableKillMe;
            
            if (battle.IsInBattle)
            {
                showGiveUp &= battle.CanRestartBattle;
            }

            _buttonGiveUp.gameObject.SetActive(showGiveUp);

            var isSimpleMode = SingletonBehaviour<LoadSave>.Instance.ReadMode() == ReadMode.Single;
            // Restart needs Single read mode and an active battle that allows a restart. It also
            // needs either the player's battle controller to be active or the player's battle to
            // be disabled. Outside a battle isBattle is already false, so the button hides.
            var isBattle = isSimpleMode && battle.IsInBattle;
            if (battle.IsInBattle)
            {
                isBattle &= battle.CanRestartBattle &&
                    (battle.PlayerEntity.BattlePlayerController.ActiveController ||
                     !battle.PlayerEntity.EnableBattle);
            }

            _buttonRestartBattle.gameObject.SetActive(isBattle);
        }

        private void GoBack()
        {
            Close();
        }

        private void OpenSettingsUI()
        {
            OpenUIForm(OptionMenuConsts.OptionMenuUIFormName.Settings);
        }

        private void QuitGame()
        {
            Debug.Log("Quit Game");

            // Leaves the current game by loading the Start scene by name through LoadManager.
            SingletonBehaviour<LoadManager>.Instance.Load(SceneName.Start.ToString());
        }

        private void GiveUp()
        {
            Debug.Log("Give up");

            ChristinaManager christinaManager = GameManagerEntry.GetManager<ChristinaManager>();
            var role = christinaManager.PlayerRole.RoleState;
            // An effect of minus the current Hp is applied through TakeRealEffect, and only while
            // the role is alive.
            if (!role.IsDead())
            {
                role.TakeRealEffect(-role.Hp);
            }

            Close();
        }

        private void RestartBattle()
        {
            MainProcedureManager mainProcedureManager = GameManagerEntry.GetManager<MainProcedureManager>();
            // The restart is requested as an event to the main procedure's state machine, using
            // the enum member's name as the event string.
            mainProcedureManager.ProcedureOwner.SendEvent(nameof(MainEvent.RestartBattle));

            Close();
        }
    }
}
