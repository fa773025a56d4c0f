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
    public static partial class SceneTable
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
    }
}
