/*
 * Main-menu tests that boot the game on temporary data folders and drive it with text commands
 * such as click, tap, toggle, key and wait, then check open UI forms, widget state, PlayerPrefs
 * and the save. A test that needs something to persist boots the same folder again, and Boot
 * writes PlayerPrefs before that reset as quitting would. SavePasses boots a folder only to write
 * pass records and the best endless round into the save, so the test must boot again before the
 * menu reads them. Every test also asserts that the engine recorded no exceptions.
 */
using System.Collections.Generic;
using System.IO;
using I2.Loc;
using Player;
using RensaNix.SyreTia.Audio;
using RensaNix.SyreTia.Data;
using RensaNix.SyreTia.Data.Equip;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.GameFramework.IAP;
using RensaNix.SyreTia.GameFramework.LoadSave;
using RensaNix.SyreTia.GameFramework.Template;
using RensaNix.SyreTia.MainMenu;
using RensaNix.SyreTia.Map;
using Stubs;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Each test builds its own game through Engine.Reset, mostly on a fresh folder from
    /// Game.NewFolder, so no save or preferences reach it from another test unless it boots the
    /// same folder on purpose.
    /// </summary>
    public class MainMenuTests
    {
        /// <summary>Starts the game on this data folder as the player does, and runs it past the store's login.</summary>
        private static void Boot(string folder)
        {
            // A restart: the last run on this folder quits first, and the player writes PlayerPrefs then.
            if (Application.persistentDataPath == folder)
            {
                // Skipped on the first boot of a new folder, because the data path still names the
                // previous folder then; only a second boot of the same folder writes the
                // preferences before the reset.
                PlayerPrefs.Save();
            }
            Engine.Reset(folder);
            SceneTable.Register();
            SceneManager.LoadScene(SceneTable.FirstScene);
            // The two seconds let the store's login wait finish and close, so callers find the
            // start tips or the menu ready.
            new Commands(TextWriter.Null).Run("wait 2");
        }

        /// <summary>Runs the player's commands, one a line.</summary>
        private static void Run(params string[] lines)
        {
            // Replies go to TextWriter.Null and are dropped; tests read the game's objects
            // directly instead of the command output.
            var commands = new Commands(TextWriter.Null);
            foreach (string line in lines)
            {
                commands.Run(line);
            }
        }

        /// <summary>Boots and closes the start tips: the main menu with its buttons.</summary>
        private static void BootToMenu(string folder)
        {
            Boot(folder);
            Run("click Canvas/StartTips/ButtonOK");
        }

        /// <summary>
        /// True while the menu's form manager holds the named form, which is how these tests tell
        /// open forms from closed ones.
        /// </summary>
        private static bool Open(string form)
        {
            return GameManagerEntry.GetManager<MainMenuUIFormManager>().ContainUIForm(form);
        }

        private static bool Active(string path)
        {
            return Engine.Find(path).activeInHierarchy;
        }

        private static bool Interactable(string path)
        {
            return Engine.Find(path).GetComponent<Button>().interactable;
        }

        /// <summary>Writes pass records (mode, hard level) and the best endless round into the save, as cleared runs
        /// leave them; class 0 with its first ability, the given seconds each.</summary>
        private static void SavePasses(string folder, int worldRoundMax, int seconds, params (int mode, int level)[] passes)
        {
            Boot(folder);
            LoadSave save = SingletonBehaviour<LoadSave>.Instance;
            // The role record is built from the first cached class with ability index 0, and the
            // same record is shared by every pass added below.
            ArchiveRoleData role = GameManagerEntry.GetManager<DataManager>().ClassCache[0].ToArchiveRoleData(0);
            foreach ((int mode, int level) in passes)
            {
                // Duplicate pairs become separate records, so passing (Normal, 1) twice counts as
                // two cleared runs in the statistics.
                save.Unlock.PassInfoList.Add(new PassInfo(mode, level, "Default", seconds, role, new List<ArchiveEquipmentData>()));
            }
            save.Unlock.EndlessUpNewIns.WorldRoundMax = worldRoundMax;
            // Only the unlock data is written; the menu sees it after the next boot, which is why
            // callers boot again right after this.
            save.SaveUnlockOnly();
        }

        private static bool ContinueEnabled()
        {
            return Engine.Find("Canvas/MainMenu/ButtonContinue").GetComponent<Button>().interactable;
        }

        [Fact]
        public void BootReachesTheMainMenuWithContinueOnlyAfterASave()
        {
            // A new random folder has no save yet, so Continue must start disabled.
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Boot(folder);
            Assert.True(GameManagerEntry.GetManager<MainMenuUIFormManager>().ContainUIForm(MainMenuConsts.UIFormName.MainMenu));
            // Dump lists the form's fields and texts; the version label is found through that
            // listing.
            Assert.Contains("_textVersion : TextMeshProUGUI(text \"1.0.0\")", Commands.Dump("Canvas/MainMenu"));
            Assert.False(ContinueEnabled());

            // Writing player info creates the save that the next boot must find to enable
            // Continue.
            SingletonBehaviour<LoadSave>.Instance.UpdatePlayerInfo(new ArchiveRoleData());
            Boot(folder);
            Assert.True(ContinueEnabled());
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void StoreLoginWaitShowsTheAnswerClosesAndStopSkipsIt()
        {
            // Boot is not used here because its two-second wait would let the login finish; after
            // only two frames the wait form is still open.
            Engine.Reset(Game.NewFolder());
            SceneTable.Register();
            SceneManager.LoadScene(SceneTable.FirstScene);
            Run("frames 2");
            Assert.True(Open(MainMenuConsts.UIFormName.WaitLogin));
            Assert.Equal(ScriptLocalization.UI_WaitLogin.Logining, Game.Text("Canvas/WaitLogin/_textLoginInfo"));
            // Stop closes the wait at once and hands over to the start tips.
            Run("click Canvas/WaitLogin/_buttonStop");
            Assert.False(Open(MainMenuConsts.UIFormName.WaitLogin));
            Assert.True(Open(MainMenuConsts.UIFormName.StartTips));

            // A login started from the menu reports success and hides Stop, since there is nothing
            // left to cancel.
            Run("click Canvas/StartTips/ButtonOK", "click Canvas/MainMenu/ButtonLogin");
            Assert.Equal(ScriptLocalization.UI_WaitLogin.LoginSuccess, Game.Text("Canvas/WaitLogin/_textLoginInfo"));
            Assert.False(Active("Canvas/WaitLogin/_buttonStop"));
            // 1.1 seconds of game time is enough for the answer form to close by itself.
            Run("wait 1.1");
            Assert.False(Open(MainMenuConsts.UIFormName.WaitLogin));

            // The stand-in store always connects: its failure answer is given by hand.
            GameManagerEntry.GetManager<MainMenuUIFormManager>().OpenUIForm(MainMenuConsts.UIFormName.WaitLogin);
            // The failure answer is delivered by calling the store manager's failure callback
            // directly on the reopened form.
            SingletonBehaviour<IAPManager>.Instance.OnInitFail();
            Assert.Equal(ScriptLocalization.UI_WaitLogin.LoginFail, Game.Text("Canvas/WaitLogin/_textLoginInfo"));
            Run("wait 1.1");
            Assert.False(Open(MainMenuConsts.UIFormName.WaitLogin));
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void StartTipsAskForAMissingNameAndTheNameIsSavedAndShown()
        {
            string folder = Game.NewFolder();
            BootToMenu(folder);
            Assert.False(Open(MainMenuConsts.UIFormName.StartTips));
            Assert.False(Open(MainMenuConsts.UIFormName.InputName));
            // On a first start the name shown is "Default", and neither the tips nor the name
            // prompt stay open once tips are closed.
            Assert.Equal("Default", Game.Text("Canvas/MainMenu/_textUserName"));
            Run("click Canvas/MainMenu/ButtonStartTips");
            Assert.True(Open(MainMenuConsts.UIFormName.StartTips));

            // Clearing the stored name makes the next boot ask for one.
            PlayerPrefs.SetString("UserName", "");
            BootToMenu(folder);
            Assert.True(Open(MainMenuConsts.UIFormName.InputName));
            Run("click Canvas/InputName/ButtonConfirm");
            // Confirming with the field still empty leaves the prompt open.
            Assert.True(Open(MainMenuConsts.UIFormName.InputName));
            Run("type Canvas/InputName/InputField Alice", "click Canvas/InputName/ButtonConfirm");
            Assert.False(Open(MainMenuConsts.UIFormName.InputName));
            Assert.Equal("Alice", Game.Text("Canvas/MainMenu/_textUserName"));

            // A plain reboot, without closing the tips, proves the typed name was saved and is
            // read back.
            Boot(folder);
            Assert.Equal("Alice", Game.Text("Canvas/MainMenu/_textUserName"));
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void ChoosingALanguageChangesTheMenuTexts()
        {
            BootToMenu(Game.NewFolder());
            // The menu starts in its default language before any choice.
            Assert.Equal("新游戏", Game.Text("Canvas/MainMenu/ButtonNewGame/Text"));
            Run("click Canvas/MainMenu/_btnSelectLanguage");
            Assert.True(Open(MainMenuConsts.UIFormName.SelectLanguage));
            Run("click Canvas/SelectLanguage/ButtonEnglish");
            Assert.Equal("en", LocalizationManager.CurrentLanguageCode);
            Assert.Equal("New Game", Game.Text("Canvas/MainMenu/ButtonNewGame/Text"));
            Assert.Empty(Engine.Exceptions);
            Assert.False(Open(MainMenuConsts.UIFormName.SelectLanguage));
            // The mode button's caption follows the new language too, reading "Normal" for the
            // default mode.
            Assert.Equal("Normal", Game.Text("Canvas/MainMenu/Buttonmode/Text"));
        }

        [Fact]
        public void SettingsApplyAndTheVolumesAreKept()
        {
            string folder = Game.NewFolder();
            BootToMenu(folder);
            Run("click Canvas/MainMenu/ButtonSettings",
                "toggle Canvas/Settings/ToggleFullScreen off", "select Canvas/Settings/DropdownResolution 1",
                "slide Canvas/Settings/MasterVolume/Slider 0.5", "slide Canvas/Settings/MusicVolume/Slider 0.25",
                "slide Canvas/Settings/EffectsVolume/Slider 0", "toggle Canvas/Settings/LearnTipsPanel/Toggle off",
                "slide Canvas/Settings/GameSpeedPanel/Slider 5", "select Canvas/Settings/DropdownLanguage 0");
            // Dropdown option 1 is expected to give a width of 1280 in windowed mode.
            Assert.False(Screen.fullScreen);
            Assert.Equal(1280, Screen.width);
            // Puts the screen back to full screen at 1920 by 1080 once the resolution change has
            // been checked.
            Screen.SetResolution(1920, 1080, true);
            Assert.Equal(0, PlayerPrefs.GetInt("ShowLearnTips"));
            // Slider position 5 is expected to store a game speed of 1.5, and the panel's label
            // must show the same value.
            Assert.Equal(1.5f, PlayerPrefs.GetFloat("GameSpeed"));
            Assert.Equal("1.5", Game.Text("Canvas/Settings/GameSpeedPanel/TextValue"));
            Assert.Equal("English", LocalizationManager.CurrentLanguage);
            Assert.Equal("Settings", Game.Text("Canvas/MainMenu/ButtonSettings/Text"));
            Assert.Empty(Engine.Exceptions);
            Run("click Canvas/Settings/ButtonBack");
            Assert.False(Open(MainMenuConsts.UIFormName.Settings));

            // Rebooting the same folder saves and then reloads the preferences, so the audio
            // manager must come up with the three volumes set above.
            BootToMenu(folder);
            var audio = GameManagerEntry.GetManager<AudioManager>();
            Assert.Equal((0.5f, 0.25f, 0f), (audio.MasterVolume, audio.MusicVolume, audio.EffectsVolume));
            Run("click Canvas/MainMenu/ButtonSettings");
            // The slider is filled from the kept volume when Settings opens again.
            Assert.Equal(0.25f, Engine.Find("Canvas/Settings/MusicVolume/Slider").GetComponent<Slider>().value);
        }

        [Fact]
        public void GameModeOffersHardAndEndlessAsThePassRecordsAllow()
        {
            string folder = Game.NewFolder();
            BootToMenu(folder);
            Run("click Canvas/MainMenu/Buttonmode");
            // A fresh folder has no pass records, so both the hard and the endless mode buttons
            // are disabled.
            Assert.False(Interactable("Canvas/GameMode/ButtonHellMode"));
            Assert.False(Interactable("Canvas/GameMode/ButtonInfiniteMode"));

            // Expected effect: one Normal pass and one High pass at level 1 open hard level 2 but
            // not 3, and a best endless round of 2 limits the round choice.
            SavePasses(folder, 2, 600, (LoadSave.Mode.Normal, 1), (LoadSave.Mode.High, 1));
            BootToMenu(folder);
            Run("click Canvas/MainMenu/Buttonmode", "click Canvas/GameMode/ButtonHellMode");
            Assert.True(Interactable("Canvas/GameMode/ModeLevel/Level2"));
            Assert.False(Interactable("Canvas/GameMode/ModeLevel/Level3"));
            Run("click Canvas/GameMode/ModeLevel/Level2", "click Canvas/GameMode/Confirm/ButtonYes");
            LoadSave save = SingletonBehaviour<LoadSave>.Instance;
            // Choosing Level2 and confirming stores both the mode and the hard level, and the
            // caption gains " 2".
            Assert.Equal((LoadSave.Mode.High, 2), (save.ReadMode(), save.LoadUnlock().HardLevel));
            Assert.Empty(Engine.Exceptions);
            Assert.False(Open(MainMenuConsts.UIFormName.GameMode));
            Assert.Equal(ScriptLocalization.UI_Start_GameMode.Mode_Hard + " 2", Game.Text("Canvas/MainMenu/Buttonmode/Text"));

            Run("click Canvas/MainMenu/Buttonmode", "click Canvas/GameMode/ButtonInfiniteMode",
                "click Canvas/GameMode/ModeRound/RoundUp", "click Canvas/GameMode/ModeRound/RoundUp");
            // Two RoundUp clicks reach the upper limit allowed by the saved best round, so RoundUp
            // turns disabled and confirming stores a LevelCount of 10.
            Assert.False(Interactable("Canvas/GameMode/ModeRound/RoundUp"));
            Run("click Canvas/GameMode/Confirm/ButtonYes");
            Assert.Equal((LoadSave.Mode.Endless, 10), (save.ReadMode(), save.LoadUnlock().EndlessUpNewIns.LevelCount));
            Assert.Equal(ScriptLocalization.UI_Start_GameMode.Mode_Infinite, Game.Text("Canvas/MainMenu/Buttonmode/Text"));
        }

        [Fact]
        public void StatisticsCountThePassRecordsOfEachMode()
        {
            string folder = Game.NewFolder();
            // Three records: two Normal passes and one High pass, each 45000 seconds long.
            SavePasses(folder, 0, 45000, (LoadSave.Mode.Normal, 1), (LoadSave.Mode.Normal, 1), (LoadSave.Mode.High, 1));
            BootToMenu(folder);
            Run("click Canvas/MainMenu/ButtonStatistics");
            // The first entry counts class 0's two Normal passes and the last line is the mode's
            // total; entries with no records read -1.
            Assert.Equal("2/-1\n-1/-1\n-1/-1\n2\n", Game.Text("Canvas/Statistics/ModeDesc/PassTimes"));
            // Two runs of 12.5 hours: the class's total and the mode's total show 25 hours.
            Assert.Equal("25:00:00/-1\n-1/-1\n-1/-1\n25:00:00\n", Game.Text("Canvas/Statistics/ModeDesc/GameLength"));
            Run("click Canvas/Statistics/ButtonHellMode");
            // The hard-mode page counts only the single High pass.
            Assert.Equal("1/-1\n-1/-1\n-1/-1\n1\n", Game.Text("Canvas/Statistics/ModeDesc/PassTimes"));
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void QuitAsksFirstNoGoesBackAndYesQuits()
        {
            BootToMenu(Game.NewFolder());
            Run("click Canvas/MainMenu/ButtonQuit", "wait 1");
            Assert.True(Open(MainMenuConsts.UIFormName.ConfirmQuit));
            Run("click Canvas/ConfirmQuit/_btnNo");
            Assert.False(Open(MainMenuConsts.UIFormName.ConfirmQuit));
            // Escape opens the quit question from the menu and closes it again when it is open.
            Run("key escape");
            Assert.True(Open(MainMenuConsts.UIFormName.ConfirmQuit));
            Run("key escape");
            Assert.False(Open(MainMenuConsts.UIFormName.ConfirmQuit));
            // No quit is requested until Yes is clicked.
            Assert.False(Engine.QuitRequested);
            Run("key escape", "click Canvas/ConfirmQuit/_btnYes");
            Assert.True(Engine.QuitRequested);
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void LockedClassesStayLockedWhenTheStoreAnswersUnpaid()
        {
            Store.Reset();
            BootToMenu(Game.NewFolder());
            // Slot 1 is a locked class, so tapping it asks to buy it.
            Run("click Canvas/MainMenu/ButtonNewGame", "tap Canvas/ChooseClass/Slot1");
            Assert.True(Active("Canvas/ChooseClass/_uiFormConfirmPurchase"));
            // The store answers unpaid: the purchase banner stays, the class stays locked and Go
            // stays disabled.
            Run("click Canvas/ChooseClass/_uiFormConfirmPurchase/_btnYes");
            Assert.False(Active("Canvas/ChooseClass/_uiFormConfirmPurchase"));
            Assert.True(Active("Canvas/ChooseClass/Slot1/PurchaseBanner"));
            Assert.False(IAPManager.Role1Enable);
            Assert.False(Interactable("Canvas/ChooseClass/Go"));
            // Buying all classes fails the same way and leaves that offer shown.
            Run("click Canvas/ChooseClass/PurchaseAll_f/BtnPurchaseAll");
            Assert.False(SingletonBehaviour<IAPManager>.Instance.IsAllBuy());
            Assert.True(Active("Canvas/ChooseClass/PurchaseAll_f"));

            // Class 0 needs no purchase, so choosing it enables Go.
            Run("tap Canvas/ChooseClass/Slot0");
            Assert.True(Interactable("Canvas/ChooseClass/Go"));
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void KeysDamaiTurnFullScreenOn()
        {
            BootToMenu(Game.NewFolder());
            Run("click Canvas/MainMenu/ButtonSettings", "toggle Canvas/Settings/ToggleFullScreen off", "click Canvas/Settings/ButtonBack");
            // These four keys alone leave the screen windowed; the fifth key completes the
            // sequence.
            Run("key d", "key a", "key m", "key a");
            Assert.False(Screen.fullScreen);
            Run("key i");
            Assert.True(Screen.fullScreen);
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void TheClassScreensAbilityTappedOnAFirstStartStaysOnTheFirstWhileTheSecondIsLocked()
        {
            BootToMenu(Game.NewFolder());
            Run("click Canvas/MainMenu/ButtonNewGame", "wait 1", "tap Canvas/ChooseClass/Slot0/ActiveAbility");
            // After tapping the active ability the chosen ability index for class 0 stays at 0.
            Assert.Equal(0, Engine.Find("Canvas/ChooseClass").GetComponent<UIFormChooseClass>().GetClassChooseData(0).AbilityIndex);
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void StatisticsBackButtonClosesTheFormAndShowsTheMenuAgain()
        {
            BootToMenu(Game.NewFolder());
            // Escape does not close the statistics form, and the menu buttons stay hidden behind
            // it.
            Run("click Canvas/MainMenu/ButtonStatistics", "key escape");
            Assert.True(Open(MainMenuConsts.UIFormName.Statistics));
            Assert.False(Active("Canvas/MainMenu/ButtonNewGame"));
            // Only the back button closes the form and brings the menu buttons back.
            Run("click Canvas/Statistics/ButtonBack");
            Assert.False(Open(MainMenuConsts.UIFormName.Statistics));
            Assert.True(Active("Canvas/MainMenu/ButtonNewGame"));
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void TheModeButtonsCaptionStaysShownAndFollowsTheLanguageChosenInSettings()
        {
            BootToMenu(Game.NewFolder());
            // Settings hides the menu buttons, yet the mode button's caption must still hold the
            // text of the chosen language.
            Run("click Canvas/MainMenu/ButtonSettings", "select Canvas/Settings/DropdownLanguage 0");
            Assert.False(Active("Canvas/MainMenu/ButtonNewGame"));
            Assert.Contains("Text : TextMeshProUGUI(text \"Normal\")", Commands.Dump("Canvas/MainMenu/Buttonmode"));
            Assert.Empty(Engine.Exceptions);
        }
    }
}
