// The scenes' contents, which were Unity scene files: for each scene the code loads, the objects and components
// placed in it, and the few references that the code cannot find by itself. The managers come in as they compile.
using System.Collections.Generic;
using TMPro;
using DigitalRubyShared;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Audio;
using RensaNix.SyreTia.Data;
using RensaNix.SyreTia.GameFramework.Res;
using NodeCanvas.BehaviourTrees;
using NodeCanvas.StateMachines;
using RensaNix.SyreTia.Battle;
using RensaNix.SyreTia.GameFramework.Christina;
using RensaNix.SyreTia.MainMenu;
using RensaNix.SyreTia.Map;
using RensaNix.SyreTia.Map.Battle.Achievement;
using RensaNix.SyreTia.Map.Battle.Buff;
using RensaNix.SyreTia.Map.Battle.Gift;
using RensaNix.SyreTia.Map.Battle.Item;
using RensaNix.SyreTia.Map.GameFramework.Pool;
using RensaNix.SyreTia.OptionMenu;
using RensaNix.SyreTia.OptionMenu.UI;
using RensaNix.SyreTia.Procedure.Main;
using RensaNix.SyreTia.Role;
using RensaNix.SyreTia.UI;
using Stubs;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Player
{
    public static class SceneTable
    {
        /// <summary>The first scene in the build: the main menu.</summary>
        public const string FirstScene = "Start";

        public static void Register()
        {
            Engine.Scenes["Start"] = BuildStart;
            Engine.Scenes["Main"] = BuildMain;
            Engine.Scenes["Battle"] = BuildBattle;
        }

        private static void Camera(string name)
        {
            Engine.Build(name, typeof(Camera)).tag = "MainCamera";
        }

        /// <summary>A scene with UI has an EventSystem: the selected object and the pointer over UI.</summary>
        private static void EventSystem()
        {
            Engine.Build("EventSystem", typeof(EventSystem));
        }

        private static T Add<T>(string path) where T : Component
        {
            return Engine.Build(path, typeof(T)).GetComponent<T>();
        }

        /// <summary>A button at this path, with its caption as a child text, as Unity makes them.</summary>
        private static Button Button(string path)
        {
            Add<TextMeshProUGUI>(path + "/Text");
            return Add<Button>(path);
        }

        /// <summary>A button whose click the scene sends to a method (a listener set in the inspector).</summary>
        private static void OnClick(string path, UnityAction call)
        {
            SceneWiring.AddPersistentListener(Button(path).onClick, call);
        }

        /// <summary>A gesture recognizer on the object at this path whose states the scene sends to a method.</summary>
        private static void OnGesture<T>(string path, UnityAction<GestureRecognizer> call) where T : GestureRecognizerComponentScript
        {
            SceneWiring.AddPersistentListener(Add<T>(path).GestureStateUpdated, call);
        }

        /// <summary>The main menu: its managers, and its forms under the canvas, each named after its form.</summary>
        private static void BuildStart()
        {
            Camera("Main Camera");
            EventSystem();
            Engine.Build("MainMenuManager", typeof(MainMenuManager), typeof(MainMenuNavigation));
            Engine.Build("DataManager", typeof(DataManager));
            Engine.Build("AbilityManager", typeof(AbilityManager));
            Engine.Build("AudioManager", typeof(AudioManager));

            var mainMenu = Add<UIFormMainMenu>("Canvas/MainMenu");
            var startTips = Add<UIFormStartTips>("Canvas/StartTips");
            var selectLanguage = Add<UIFormSelectLanguage>("Canvas/SelectLanguage");
            var chooseClass = Add<UIFormChooseClass>("Canvas/ChooseClass");
            var forms = new List<MainMenuUIForm>
            {
                mainMenu, Add<UIFormSelectArchive>("Canvas/SelectArchive"), Add<UIFormConfirmOverwrite>("Canvas/ConfirmOverwrite"),
                Add<UIFormSettings>("Canvas/Settings"), Add<UIFormLoading>("Canvas/Loading"), chooseClass,
                Add<UIFormInputName>("Canvas/InputName"), startTips,
                Add<UIFormGameMode>("Canvas/GameMode"), Add<UIFormStatistics>("Canvas/Statistics"), Add<UIFormWarning>("Canvas/Warning"),
                Add<UIFormWaitLogin>("Canvas/WaitLogin"), selectLanguage,
                Add<UIFormConfirmQuit>("Canvas/ConfirmQuit"),
            };
            Engine.SetField(Add<MainMenuUIFormManager>("Canvas"), "_uiForms", forms);

            OnClick("Canvas/MainMenu/ButtonNewGame", mainMenu.StartNewGame);
            OnClick("Canvas/MainMenu/ButtonContinue", mainMenu.OpenSelectArchiveUI);
            OnClick("Canvas/MainMenu/Buttonmode", mainMenu.ShowGameMode);
            OnClick("Canvas/MainMenu/ButtonStatistics", mainMenu.ShowStatistics);
            OnClick("Canvas/MainMenu/ButtonSettings", mainMenu.OpenSettingsUI);
            OnClick("Canvas/MainMenu/ButtonLogin", mainMenu.StartLogin);
            OnClick("Canvas/MainMenu/ButtonQuit", mainMenu.QuitGame);
            OnClick("Canvas/StartTips/ButtonOK", startTips.CheckUserName);
            OnClick("Canvas/SelectLanguage/ButtonNext", selectLanguage.GoNext);

            // The four class slots of the choose-class screen, each with its button, its slot and its gestures.
            var slots = new List<UIInteractChooseClass>();
            for (int i = 0; i < 4; i++)
            {
                Button($"Canvas/ChooseClass/ClassRoot/Class/Class{i}");
                var slot = Add<UIInteractChooseClass>($"Canvas/ChooseClass/Slot{i}");
                Engine.SetField(slot, "_index", i);
                Engine.SetField(slot, "_uiFormChooseClass", chooseClass);
                OnGesture<TapGestureRecognizerComponentScript>($"Canvas/ChooseClass/Slot{i}", slot.OnClassTap);
                OnGesture<TapGestureRecognizerComponentScript>($"Canvas/ChooseClass/Slot{i}/ActiveAbility", slot.OnTap);
                OnGesture<LongPressGestureRecognizerComponentScript>($"Canvas/ChooseClass/Slot{i}/ActiveAbility", slot.OnLongPress);
                slots.Add(slot);
            }
            Engine.SetField(chooseClass, "_uiInteractChooses", slots);
        }

        /// <summary>A run on the board: GameDef with the player, the procedure's state machine, the board's managers,
        /// the map's UI managers, the in-run option menu, and the pool roots that the code finds by name.</summary>
        private static void BuildMain()
        {
            Camera("Main Camera");
            EventSystem();
            Engine.Build("GameDef", typeof(GameDef), typeof(Mission), typeof(Curse));
            Engine.Build("GameDef/Player", typeof(RensaNix.SyreTia.Map.Player), typeof(PlayerUI)).tag = "Player";
            Engine.Build("GameDef/Player/MovingCamera", typeof(MovingCamera));
            Add<FSMOwner>("MainProcedureManager").graph = Resources.Load<FSM>("Procedure/Main");
            Engine.Build("MainProcedureManager", typeof(MainProcedureManager));
            Engine.Build("DataManager", typeof(DataManager));
            Engine.Build("ChristinaManager", typeof(ChristinaManager));
            Engine.Build("AudioManager", typeof(AudioManager));
            Engine.Build("BoardManager", typeof(BoardManager));
            Engine.Build("EventManager", typeof(EventManager));
            Engine.Build("ControlDayTime", typeof(ControlDayTime));
            Engine.Build("ControlUI3DCamera", typeof(ControlUI3DCamera));
            Engine.Build("SteamUtils", typeof(SteamUtils));

            Engine.Build("UI/MovingUI", typeof(MovingUIManager));
            Engine.Build("UI/ShopUI", typeof(ShopUIManager));
            Engine.Build("UI/BuildUpUI", typeof(BuildUpUIManager));
            Engine.Build("UI/MainEventUI", typeof(MainEventUIManager));
            Engine.Build("UI/ShowItemUI", typeof(ShowItemUIManager));
            Engine.Build("UI/PackListUI", typeof(PackListUIManager));
            Engine.Build("UI/EquipBarUI", typeof(EquipBarUIManager));
            Engine.Build("UI/ItemTipUI", typeof(ItemTipUIManager));
            Engine.Build("UI/SelectPanel", typeof(SelectUIManager));
            Engine.Build("UI/DialogUI", typeof(DialogUIManager));
            Engine.Build("UI/LearnUI", typeof(LearnUIManager));
            Engine.Build("UI/LoadingUI", typeof(LoadingUIManager));
            Engine.Build("UI/FadeInOutUI", typeof(FadeInOutUIManager));
            Engine.Build("UI/DeadInfoUI", typeof(DeadInfoUIManager));
            Engine.Build("UI/FaithUI", typeof(FaithUIManager));
            Engine.Build("UI/PassInfoUI", typeof(PassInfoUIManager));
            Engine.Build("UI/RewardMapUI", typeof(RewardMapUIManager), typeof(UIRewardPage));
            Engine.Build("UI/CurseSelectUI", typeof(CurseSelectUI));
            Engine.Build("UI/TabUI", typeof(TabUIManager));
            Engine.Build("UI/TabUI/TabPanel/RoleInfoUI", typeof(RoleInfoUIManager));
            Engine.Build("UI/TabUI/TabPanel/StoryCollect", typeof(StoryCollectUIManager));
            Engine.Build("UI/TabUI/TabPanel/AchieveCollect", typeof(AchieveCollectUIManager));

            Engine.Build("OptionMenu", typeof(OptionMenuManager));
            var optionForms = new List<OptionMenuUIForm> {Add<UIFormOptionMenu>("OptionMenu/Canvas/OptionMenu"), Add<UIFormOptionSettings>("OptionMenu/Canvas/Settings")};
            Engine.SetField(Add<OptionMenuUIFormManager>("OptionMenu/Canvas"), "_uiForms", optionForms);

            foreach (string pool in new[] {"FlySpritePool", "SimpleImagePool", "GameObjectPool", "LandMarkPool", "PutsPool", "SelectUIPool", "SelectUIPoolYes", "ShowItemTipPool", "UI/FadeInOutTipsPool"})
            {
                Engine.Build(pool, typeof(SimpleObjectPool));
            }
            Engine.Build("ContinueEventImage");
        }

        /// <summary>Battles, loaded on top of Main: the battle manager with its two roles and its form, and the
        /// managers that battles use.</summary>
        private static void BuildBattle()
        {
            var battle = Add<BattleManager>("BattleManager");
            Engine.SetField(battle, "_playerEntity", Add<PlayerEntity>("BattleRoot/PlayerEntity"));
            Engine.Build("BattleRoot/PlayerEntity", typeof(BattlePlayerController));
            Engine.SetField(battle, "_enemyEntity", Add<EnemyEntity>("BattleRoot/EnemyEntity"));
            Engine.Build("BattleRoot/EnemyEntity", typeof(BehaviourTreeOwner));
            Engine.SetField(battle, "_uiFormBattle", Add<UIFormBattle>("BattleCanvas/UIFormBattle"));
            Engine.SetField(battle, "_battleRoot", Engine.Find("BattleRoot"));
            Engine.Build("BattleConfig", typeof(BattleConfig));
            Engine.Build("BattleTimelineManager", typeof(BattleTimelineManager));
            Engine.Build("CoroutineTaskManager", typeof(CoroutineTaskManager));
            Engine.Build("BattleAchievementManager", typeof(BattleAchievementManager));
            Engine.Build("BuffManager", typeof(BuffManager));
            Engine.Build("GiftManager", typeof(GiftManager));
            Engine.Build("BattlePropsManager", typeof(BattlePropsManager));
            Engine.Build("RewardManager", typeof(RewardManager));
            Engine.Build("PoolManager", typeof(PoolManager));
            Engine.Build("ResourcesManager", typeof(ResourcesManager));
        }
    }
}
