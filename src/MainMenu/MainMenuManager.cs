/*
 * Starts the main menu scene. Awake sets logging, frame rate and time scale; Start writes
 * first-run defaults to PlayerPrefs and schedules LaunchGame for the next frame. LaunchGame loads
 * an optional localization CSV and the game data, initializes the menu forms and opens the main
 * menu, then either enters at once or waits for the WaitLogin form to call back. Entering opens
 * the start tips and, if ShouldShowWarning is set, the warning form. Separately, Update watches
 * for a typed key sequence that switches to full screen.
 */
using System;
using System.IO;
using I2.Loc;
using UniRx;
using UnityEngine;
using RensaNix.SyreTia.Data;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.GameFramework.IAP;
using RensaNix.SyreTia.GameFramework.Template;

namespace RensaNix.SyreTia.MainMenu
{
    public class MainMenuManager : GameManagerComponent
    {
        private MainMenuUIFormManager _mainMenuUIFormManager;

        /// <summary>
        /// Read only in ShowWarning. It is reset to false in Awake, so anything that sets it must
        /// do so after Awake and before the menu is entered.
        /// </summary>
        [NonSerialized] public bool ShouldShowWarning = false;

        /// <summary>
        /// Keys that must be pressed in this order to switch to full screen.
        /// </summary>
        private string[] _fullScreenCheatCode = {"d", "a", "m", "a", "i"};
        /// <summary>
        /// Index in _fullScreenCheatCode of the next expected key, from 0 up to the array length,
        /// where Update sets full screen and resets it to 0.
        /// </summary>
        private int _index;

        protected override void Awake()
        {
            base.Awake();
            // With logging off, the Debug.Log calls in Start and elsewhere produce no output.
            Debug.unityLogger.logEnabled = false;
            // vSyncCount 0 is needed for targetFrameRate to take effect, since Unity ignores the
            // target while vertical sync is on.
            Application.targetFrameRate = 30;
            QualitySettings.vSyncCount = 0;
            ShouldShowWarning = false;
            // Resets time to normal speed on entering this scene, whatever value it held before.
            Time.timeScale = 1;
        }

        private void Start()
        {
            Debug.Log("Application.systemLanguage:" + Application.systemLanguage);

            Debug.Log("Init Start Language:" + LocalizationManager.CurrentLanguageCode);
            // GetInt returns 0 for a missing key, so this block runs on the first launch and not
            // again once InitGame is stored as 1.
            if (PlayerPrefs.GetInt("InitGame") != 1)
            {
                Debug.Log("Init Set Language:" + LocalizationManager.CurrentLanguageCode);
                PlayerPrefs.SetInt("InitGame", 1);
                PlayerPrefs.SetInt("ShowLearnTips", 1);
                PlayerPrefs.Save();
                // The first launch always starts with language code zh, whatever the system
                // language logged above.
                LocalizationManager.CurrentLanguageCode = "zh";
                Debug.Log("Init After Language:" + LocalizationManager.CurrentLanguageCode);
                PlayerPrefs.SetString("UserName", "Default");
            }
            // NextFrame emits and completes on the following frame, and DoOnCompleted then runs
            // LaunchGame; errors go to Debug.LogError. Nothing runs until Subscribe is called.
            Observable.NextFrame().DoOnCompleted(LaunchGame).DoOnError(Debug.LogError).Subscribe();
        }

        private void Update()
        {
            if (Input.anyKeyDown)
            {
                // Only the expected key is tested, so any other key, even a correct one out of
                // turn, drops progress to 0. Example: d, a, m, x takes _index to 3 then back to 0;
                // d, d resets on the second d because index 1 expects a.
                if (Input.GetKeyDown(_fullScreenCheatCode[_index]))
                {
                    _index++;
                }
                else
                {
                    _index = 0;
                }
            }

            // After d, a, m, a, i the index is 5, the array length, so full screen is set and the
            // sequence can be typed again.
            if (_index == _fullScreenCheatCode.Length)
            {
                Screen.fullScreen = true;
                _index = 0;
            }
        }

        private void ReadCSVFrom_StreamingFolder()
        {
            // Without the file nothing is imported and launch goes on.
            if (!File.Exists(Application.streamingAssetsPath + "/Localization/Localization.csv"))
            {
                Debug.Log("No Localization data file");
                return;
            }

            try
            {
                string csvfile = File.ReadAllText(Application.streamingAssetsPath + "/Localization/Localization.csv");
                UseLocalizationCSV(csvfile);
            }
            catch (Exception e)
            {
                // Read or import failures are only logged as a warning, so launch continues with
                // whatever text was already loaded.
                Debug.LogWarning("Unable to load Localization data, e:" + e);
            }
        }

        void UseLocalizationCSV(string CSVfile)
        {
            // Imports into the first entry of LocalizationManager.Sources in Replace mode with
            // comma as separator, then LocalizeAll refreshes localized content to show the
            // imported text.
            LocalizationManager.Sources[0].Import_CSV(string.Empty, CSVfile, eSpreadsheetUpdateMode.Replace, ',');
            LocalizationManager.LocalizeAll(false);
        }
        
        private void LaunchGame()
        {
            // The CSV is imported before the forms are initialized and opened, so the forms opened
            // below can show the imported terms.
            ReadCSVFrom_StreamingFolder();
            GameManagerEntry.GetManager<DataManager>().LoadData();

            _mainMenuUIFormManager = GameManagerEntry.GetManager<MainMenuUIFormManager>();
            _mainMenuUIFormManager.InitAllUIForm();
            _mainMenuUIFormManager.OpenUIForm(MainMenuConsts.UIFormName.MainMenu);
            // The menu is entered at once if IAPManager reports everything bought or reports
            // itself initialized; otherwise the WaitLogin form is shown and EnterMainMenu is
            // deferred.
            if (SingletonBehaviour<IAPManager>.Instance.IsAllBuy() || SingletonBehaviour<IAPManager>.Instance.IsInitialized())
            {
                EnterMainMenu();
            }
            else
            {
                _mainMenuUIFormManager.OpenUIForm(MainMenuConsts.UIFormName.WaitLogin);
                // The form registered under WaitLogin must be a UIFormWaitLogin or this cast
                // throws. Assigning OnLoginFinish replaces any earlier callback, and EnterMainMenu
                // runs only when that form invokes it.
                var waitLoginForm = (UIFormWaitLogin)_mainMenuUIFormManager.GetUIForm(MainMenuConsts.UIFormName.WaitLogin);
                waitLoginForm.OnLoginFinish = EnterMainMenu;
            }
        }

        private void EnterMainMenu()
        {
            // StartTips is opened before Warning, so when both open, the warning is the later of
            // the two.
            ShowStartTips();
            ShowWarning();
        }

        private void ShowStartTips()
        {
            _mainMenuUIFormManager.OpenUIForm(MainMenuConsts.UIFormName.StartTips);
        }

        private void ShowWarning()
        {
            if (!ShouldShowWarning)
            {
                return;
            }
            _mainMenuUIFormManager.OpenUIForm(MainMenuConsts.UIFormName.Warning);
        }
    }
}
