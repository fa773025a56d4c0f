// The scenes' contents, which were Unity scene files: for each scene the code loads, the objects and components
// placed in it, and the few references that the code cannot find by itself. The managers come in as they compile.
using System.Collections.Generic;
using TMPro;
using DigitalRubyShared;
using I2.Loc;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Audio;
using RensaNix.SyreTia.Data;
using RensaNix.SyreTia.MainMenu;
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

        /// <summary>A text showing a localized term (an I2 Localize on it), as the scene's fixed texts do.</summary>
        private static void Text(string path, string term)
        {
            Add<TextMeshProUGUI>(path);
            Add<Localize>(path).mTerm = term;
        }

        /// <summary>A button whose caption is a localized term.</summary>
        private static Button Button(string path, string term)
        {
            Text(path + "/Text", term);
            return Button(path);
        }

        /// <summary>The AbilityManager: the abilities' descriptions show their numbers in the tips' red and their
        /// conditions in the tips' dark brown.</summary>
        private static void Abilities()
        {
            var abilities = Add<AbilityManager>("AbilityManager");
            abilities.HighlightColor = new Color(0xAE / 255f, 0x25 / 255f, 0x0A / 255f);
            abilities.ConditionHighlightColor = new Color(0x38 / 255f, 0x2C / 255f, 0x16 / 255f);
        }

        /// <summary>A button whose click the scene sends to a method (a listener set in the inspector).</summary>
        private static void OnClick(string path, UnityAction call, string term = null)
        {
            SceneWiring.AddPersistentListener((term == null ? Button(path) : Button(path, term)).onClick, call);
        }

        /// <summary>A gesture recognizer on the object at this path whose states the scene sends to a method.</summary>
        private static void OnGesture<T>(string path, UnityAction<GestureRecognizer> call) where T : GestureRecognizerComponentScript
        {
            SceneWiring.AddPersistentListener(Add<T>(path).GestureStateUpdated, call);
        }

        /// <summary>The hard levels the game mode form offers (its level buttons).</summary>
        private const int HardLevels = 5;

        /// <summary>The main menu: its managers, and its forms under the canvas, each named after its form.</summary>
        private static void BuildStart()
        {
            Camera("Main Camera");
            EventSystem();
            Engine.Build("MainMenuManager", typeof(MainMenuManager), typeof(MainMenuNavigation));
            Engine.Build("DataManager", typeof(DataManager));
            Abilities();
            Engine.Build("AudioManager", typeof(AudioManager));

            var mainMenu = Add<UIFormMainMenu>("Canvas/MainMenu");
            var startTips = Add<UIFormStartTips>("Canvas/StartTips");
            var selectLanguage = Add<UIFormSelectLanguage>("Canvas/SelectLanguage");
            var chooseClass = Add<UIFormChooseClass>("Canvas/ChooseClass");
            var statistics = Add<UIFormStatistics>("Canvas/Statistics");
            var forms = new List<MainMenuUIForm>
            {
                mainMenu, Add<UIFormSelectArchive>("Canvas/SelectArchive"), Add<UIFormConfirmOverwrite>("Canvas/ConfirmOverwrite"),
                Add<UIFormSettings>("Canvas/Settings"), Add<UIFormLoading>("Canvas/Loading"), chooseClass,
                Add<UIFormInputName>("Canvas/InputName"), startTips,
                Add<UIFormGameMode>("Canvas/GameMode"), statistics, Add<UIFormWarning>("Canvas/Warning"),
                Add<UIFormWaitLogin>("Canvas/WaitLogin"), selectLanguage,
                Add<UIFormConfirmQuit>("Canvas/ConfirmQuit"),
            };
            Engine.SetField(Add<MainMenuUIFormManager>("Canvas"), "_uiForms", forms);

            const string menu = "UI/Start/MainMenu/MainMenu_";
            OnClick("Canvas/MainMenu/ButtonNewGame", mainMenu.StartNewGame, menu + "NewGame");
            OnClick("Canvas/MainMenu/ButtonContinue", mainMenu.OpenSelectArchiveUI, menu + "Continue");
            OnClick("Canvas/MainMenu/Buttonmode", mainMenu.ShowGameMode);
            // The mode button is saved hidden, so the menu's Awake leaves it out of the buttons it hides while a form is
            // open, and the menu's own clip shows it: its caption, the mode, stays shown (and found) as the forms change it.
            Engine.Find("Canvas/MainMenu/Buttonmode").SetActive(false);
            Engine.Build("Canvas/MainMenu", typeof(Animator), typeof(ClipEvents)).GetComponent<ClipEvents>().Shows("", 0f, "Buttonmode");
            OnClick("Canvas/MainMenu/ButtonStatistics", mainMenu.ShowStatistics, menu + "Statistics");
            OnClick("Canvas/MainMenu/ButtonSettings", mainMenu.OpenSettingsUI, menu + "Settings");
            OnClick("Canvas/MainMenu/ButtonStartTips", mainMenu.ShowStartTips, menu + "StartTips");
            OnClick("Canvas/MainMenu/ButtonLogin", mainMenu.StartLogin);
            OnClick("Canvas/MainMenu/ButtonQuit", mainMenu.QuitGame, menu + "QuitGame");
            Button("Canvas/MainMenu/_btnSelectLanguage", "UI/Start/Settings/Settings_Language");

            // The tips' OK closes the tips, then asks for a name if there is none: in this order, because Close
            // closes the top form, which would be the name form if it came second.
            Text("Canvas/StartTips/TextTips", "UI/Start/StartTips/EarlyAccessTips");
            OnClick("Canvas/StartTips/ButtonOK", startTips.Close, "UI/Start/StartTips/Confirm");
            OnClick("Canvas/StartTips/ButtonOK", startTips.CheckUserName);
            Text("Canvas/InputName/TextTips", "UI/Start/InputName/InputName_Tips");
            Add<TMP_InputField>("Canvas/InputName/InputField");
            Button("Canvas/InputName/ButtonConfirm", "UI/Start/StartTips/Confirm");

            // The language buttons, each with its language code; a button's own Awake adds its click.
            foreach ((string name, string code, string caption) in new[] {("ButtonEnglish", "en", "English"), ("ButtonChinese", "zh", "中文")})
            {
                Button("Canvas/SelectLanguage/" + name).GetComponentInChildren<TextMeshProUGUI>().text = caption;
                Add<UIButtonLanguage>("Canvas/SelectLanguage/" + name).LanguageCode = code;
            }
            OnClick("Canvas/SelectLanguage/ButtonNext", selectLanguage.GoNext);

            // Settings: the form plays its own Animator; the resolution options are the three SetResolution knows;
            // the game speed slider runs in tenths over 1x (value 0..10 is speed 1..2).
            Add<Animator>("Canvas/Settings");
            Add<TMP_Dropdown>("Canvas/Settings/DropdownResolution").options = new List<TMP_Dropdown.OptionData>
            {
                new TMP_Dropdown.OptionData("1920x1080"), new TMP_Dropdown.OptionData("1280x720"), new TMP_Dropdown.OptionData("1024x576"),
            };
            Add<Slider>("Canvas/Settings/GameSpeedPanel/Slider").maxValue = 10f;

            // Game mode: the form's Animator, the mode buttons, and the hard level buttons (child i is level i+1).
            const string mode = "UI/Start/GameMode/Mode_";
            Add<Animator>("Canvas/GameMode");
            Button("Canvas/GameMode/ButtonNormalMode", mode + "Easy");
            Button("Canvas/GameMode/ButtonHellMode", mode + "Hard");
            Button("Canvas/GameMode/ButtonInfiniteMode", mode + "Infinite");
            for (int level = 1; level <= HardLevels; level++)
            {
                Button($"Canvas/GameMode/ModeLevel/Level{level}").GetComponentInChildren<TextMeshProUGUI>().text = level.ToString();
            }
            Button("Canvas/Statistics/ButtonNormalMode", mode + "Easy");
            Button("Canvas/Statistics/ButtonHellMode", mode + "Hard");
            Button("Canvas/Statistics/ButtonInfiniteMode", mode + "Infinite");
            // Statistics has no back button of its own making, and Esc passes it by: its back button closes it.
            OnClick("Canvas/Statistics/ButtonBack", statistics.Close);

            // The four class slots of the choose-class screen, each with its gestures. A class is picked by tapping its
            // slot, which checks the purchase; ClassRoot/Class holds no buttons, since the form would make each one
            // pick its class unchecked.
            var slots = new List<UIInteractChooseClass>();
            for (int i = 0; i < 4; i++)
            {
                var slot = Add<UIInteractChooseClass>($"Canvas/ChooseClass/Slot{i}");
                Engine.SetField(slot, "_index", i);
                Engine.SetField(slot, "_uiFormChooseClass", chooseClass);
                // Classes 1 to 3 are sold: the price text sits in its own banner, which is hidden once the class is bought.
                if (i > 0)
                {
                    Engine.SetField(slot, "_textBugTips", Add<TextMeshProUGUI>($"Canvas/ChooseClass/Slot{i}/PurchaseBanner/TextBugTips"));
                }
                OnGesture<TapGestureRecognizerComponentScript>($"Canvas/ChooseClass/Slot{i}", slot.OnClassTap);
                OnGesture<TapGestureRecognizerComponentScript>($"Canvas/ChooseClass/Slot{i}/ActiveAbility", slot.OnTap);
                OnGesture<LongPressGestureRecognizerComponentScript>($"Canvas/ChooseClass/Slot{i}/ActiveAbility", slot.OnLongPress);
                slots.Add(slot);
            }
            Engine.SetField(chooseClass, "_uiInteractChooses", slots);
            // "Purchase all" inside its root, which is hidden once any class is bought.
            Button("Canvas/ChooseClass/PurchaseAll_f/BtnPurchaseAll");
        }
    }
}
