/*
 * Tests that drive the booted game with scripted commands (click, wait, longpress, key, slide,
 * tap) and check how a level, a life and a run end, and the in-run menu. Each test checks the main
 * state machine's state string from Game.State(), the save read back through the LoadSave
 * singleton, and the UI through Commands.Dump, where an empty dump means the object is closed.
 * Each test makes its own save folder. Some tests boot or continue again on that folder to check
 * what was kept. Every test ends by asserting Engine.Exceptions is empty, so any exception raised
 * along the way fails it.
 */
using System.Collections.Generic;
using System.Linq;
using Player;
using RensaNix.SyreTia.Data;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.GameFramework.Christina;
using RensaNix.SyreTia.GameFramework.LoadSave;
using RensaNix.SyreTia.GameFramework.Template;
using RensaNix.SyreTia.MainMenu;
using RensaNix.SyreTia.Map;
using Stubs;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests
{
    /// <summary>The ends of a level and of a life, and the in-run menu, driven as the README's "After the battle" shows.</summary>
    public class RunEndTests
    {
        /// <summary>
        /// Path prefix of the build-up screen, used in the interpolated paths of its buttons and
        /// slots below.
        /// </summary>
        private const string Build = Game.BuildUp;

        [Fact]
        public void TheFirstRunIsTheTutorialWhoseSkipGoesUpToLevelZeroAndTheNextRunStartsThere()
        {
            // The folder is kept so that Continue and a second Boot below read back the save this
            // run writes.
            string folder = Game.NewFolder();
            Commands commands = Game.Boot(folder);
            Game.NewRun(commands, false);
            Assert.Equal("Main: Idle", Game.State());
            // The tutorial run sits at level -1; skipping it raises the level to 0, as the later
            // assertions show.
            Assert.Equal(-1, GameDef.Get.Player.Level);
            // The lesson's question offers at least a second choice, Choose1; the test answers
            // with Choose0.
            Assert.Contains("Choose1 : Button", Commands.Dump("UI/LearnUI"));

            // Yes to the lesson's question goes to the boss at once: the level goes up, and is saved for the build-up.
            Game.Run(commands, "click UI/LearnUI/Cover/Panel/ChooseContainer/Choose0", "wait 1");
            Assert.Equal("Main: BuildUpAfterLevel", Game.State());
            // LoadInherit reads the save back, so level 0 here shows the raise was written before
            // the build-up began.
            Assert.Equal(0, SingletonBehaviour<LoadSave>.Instance.LoadInherit().PlayerSaveInst.level);

            // The build-up's filters tell what they keep while pressed; a click lights the button's Light, and Go
            // lights its own and puts the filter's out.
            const string legend = Build + "/SimpleOrLegend/LegendButtonBg";
            // The tooltip is checked while the press is held; after release the empty dump shows
            // it has closed again.
            commands.Run($"longpress {legend}/Legend");
            Assert.Equal("传说", Game.Text("UI/ToolTipBg/ToolTip/Title"));
            Assert.Equal("", Commands.Dump("UI/ToolTipBg"));
            commands.Run($"click {legend}/Legend");
            Assert.True(Game.Shown(legend + "/Light"));
            commands.Run($"click {Build}/GoButtonBg/Go");
            // Both lights are checked in one tuple: Go's own light is on and the Legend filter's
            // light is off.
            Assert.Equal((true, false), (Game.Shown(Build + "/GoButtonBg/Light"), Game.Shown(legend + "/Light")));
            // Eight seconds of game time let the build-up's exit reach Idle.
            commands.Run("wait 8");
            Assert.Equal("Main: Idle", Game.State());
            Assert.Equal(0, GameDef.Get.Player.Level);
            Assert.Equal("", Commands.Dump("UI/LearnUI"));
            // The skipped tutorial leaves no pass record.
            Assert.Empty(SingletonBehaviour<LoadSave>.Instance.Unlock.PassInfoList);
            // The tutorial's landmarks are taken off the floors the new board reuses: the continued run's board, built
            // afresh, has the same floors and marks (its trees and the backgrounds' clouds aside).
            List<string> FloorsAndMarks() => Game.Board().Where(piece => !piece.StartsWith("shu") && !piece.StartsWith("Cloud")).ToList();
            // One move is made first, so Continue reloads a run already under way, not a fresh
            // board.
            Game.Run(commands, "click UI/MovingUI/RightButtons/Go", "wait 5");
            List<string> board = FloorsAndMarks();
            // Continue boots again from the same folder and rebuilds the board from the save.
            Game.Continue(folder);
            Assert.Equal(board, FloorsAndMarks());

            // The tutorial is played once (PlayerPrefs FirstTime): a new run over the save starts at level 0.
            Game.NewRun(Game.Boot(folder), true);
            Assert.Equal("Main: Idle", Game.State());
            Assert.Equal(0, GameDef.Get.Player.Level);
            Assert.Equal("", Commands.Dump("UI/LearnUI"));
            Assert.Contains("Go : Button", Commands.Dump("UI/MovingUI/RightButtons"));
            Assert.Empty(Engine.Exceptions);
        }

        /// <summary>A level-0 run from seed 16, whose first cell's chest gives a piece of equipment (1503, unlocked as it
        /// drops), taken to the bar; its props and coins taken too.</summary>
        private static Commands WithTheFirstChestsEquipment()
        {
            // Seed 16 fixes the first cell's chest, so its contents are the same on every run.
            Commands commands = Game.LevelZeroRun(Game.NewFolder(), 16);
            // The first item is taken through its tip's Get button, then the rest through the
            // chest's GetAll button.
            Game.Run(commands, "click UI/MovingUI/RightButtons/Go", "wait 6", $"click {Game.Chest}/ItemSlot0/Item", "wait 1",
                "click UI/ItemTip/ButtonGroup/Get/Button", "wait 5", $"click {Game.Chest}/GetAllButton/Button", "wait 5");
            return commands;
        }

        [Fact]
        public void TheBuildUpAfterALevelTakesThePickedEquipmentToTheNextLevelOnce()
        {
            Commands commands = WithTheFirstChestsEquipment();
            // GameDef's editor button "pass this level" stands for the boss beaten.
            GameDef.Get.Pass();
            // Until steps the game until the condition holds; it also returns the states it passed
            // through, as used below.
            Game.Until(commands, () => Game.State() == "Main: BuildUpAfterLevel");

            // The known piece, picked from the shown ones into a slot, and the next level starts with it.
            Game.Run(commands, "click UI/LearnUI/Cover/Panel/ChooseContainer/Choose0", "wait 1", $"click {Build}/EquipShowBg/EquipShow/Button0",
                "wait 1", "click UI/SelectPanel/Buttons/Yes", "wait 1");
            // The picked piece, 1503, is now in the first choose slot of the build-up.
            Assert.Contains("Item : Image(sprite \"Equip1503\")", Commands.Dump($"{Build}/EquipChooseBg/EquipChoose/Choose0"));
            Game.Run(commands, $"click {Build}/GoButtonBg/Go", "wait 8");
            // One pass from level 0 gives level 1.
            Assert.Equal((1, "Main: Idle"), (GameDef.Get.Player.Level, Game.State()));
            // Assert.Single fails on zero or on two or more matches, so the piece is on the bar
            // exactly once.
            Assert.Single(Commands.Dump("UI/EquipBar").Split('\n'), line => line.Contains("Equip1503"));
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void TheLastLevelsBossIsAPassWhoseSummaryIsRecordedAndTheNextRunStartsAtLevelZero()
        {
            Commands commands = Game.LevelZeroRun(Game.NewFolder(), 2);
            // GameDef's editor button "pass the last level" stands for the last boss beaten.
            GameDef.Get.Pass2();
            var states = Game.Until(commands, () => Game.State() == "Main: PassInfo");
            // The recorded states show the last pass going through NextLevel straight to PassInfo,
            // with no build-up in between.
            Assert.Equal(new[] {"Main: NextLevel", "Main: PassInfo"}, states);
            commands.Run("wait 1");
            // Single() throws unless the save holds exactly one pass record.
            PassInfo pass = SingletonBehaviour<LoadSave>.Instance.Unlock.PassInfoList.Single();
            Assert.Equal(0, pass.Mode);
            string summary = Commands.Dump("UI/PassInfoUI/Panel");
            Assert.Contains("UserName : TextMeshProUGUI(text \"Default\")", summary);
            Assert.Contains("Name : TextMeshProUGUI(text \"流浪者\")", summary);

            // Leaving the summary leads to the build-up. Its Go then starts the next run, back at
            // level 0.
            Game.Run(commands, "click UI/PassInfoUI/Panel/Go/Button", "wait 3");
            Assert.Equal("Main: BuildUpAfterLevel", Game.State());
            Game.Run(commands, $"click {Build}/GoButtonBg/Go", "wait 8");
            Assert.Equal("Main: Idle", Game.State());
            Assert.Equal(0, GameDef.Get.Player.Level);

            // The map's pass history button lists the records of this mode; Esc closes it.
            Game.Run(commands, "click UI/MovingUI/RightButtons/PassInfoButton", "wait 1");
            // Item(Clone) is an instantiated entry of the list, so at least one record is shown.
            Assert.Contains("Item(Clone)", Commands.Dump("UI/PassInfoUI/Panel/Scroll View/Viewport/Content"));
            Game.Run(commands, "key escape", "wait 1");
            Assert.Equal("", Commands.Dump("UI/PassInfoUI"));
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void TheDeathScreenShowsTheLifeAndHoldGoesOnFromTheSaveWithoutTheBuildUp()
        {
            Commands commands = Game.LevelZeroRun(Game.NewFolder(), 2);
            Game.GiveUp(commands);
            Assert.Equal("Main: DeadScreen", Game.State());
            // The dump shows newlines as a backslash followed by n, so the pattern matches those
            // two characters. The seconds are matched with \d+ because the survival time varies.
            Assert.Matches("到达关卡：1\\\\n轮次：0\\\\n存活时间：\\d+秒", Commands.Dump("UI/DeadInfoUI/Panel/Bg/Info/OtherText"));

            commands.Run("click UI/DeadInfoUI/Panel/Bg/Hold");
            var states = Game.Until(commands, () => Game.State() == "Main: Idle");
            // Hold runs Init again and reaches Idle with no BuildUp state among those passed.
            Assert.Equal(new[] {"Main: AfterDeadScreen", "Main: Init", "Main: BeforeIdle", "Main: AfterBeforeIdle", "Main: Idle"}, states);
            // The player's HP reads 40 after the life goes on.
            Assert.Equal(40, GameManagerEntry.GetManager<ChristinaManager>().Player.Hp);
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void ARunQuitBetweenADeathAndItsBuildUpGoesToTheBuildUpWhenContinuedAndItsRoleSheetOpens()
        {
            string folder = Game.NewFolder();
            Commands commands = Game.LevelZeroRun(folder, 2);
            Game.GiveUp(commands);
            // Go on the death screen, unlike Hold, leads to the build-up.
            Game.Run(commands, "click UI/DeadInfoUI/Panel/Bg/Go", "wait 5");
            Assert.Equal("Main: BuildUp", Game.State());

            // Quit there; the next start's Continue goes to the build-up, whose Go starts the new life.
            commands = Game.Continue(folder);
            Assert.Equal("Main: BuildUp", Game.State());
            Game.Run(commands, "click UI/LearnUI/Cover/Panel/ChooseContainer/Choose0", "wait 1", $"click {Build}/GoButtonBg/Go", "wait 8");
            Assert.Equal("Main: Idle", Game.State());
            // The flag is false once the build-up's Go has started the new life.
            Assert.False(SingletonBehaviour<LoadSave>.Instance.LoadInherit().LoadFromBuildUp);

            // The role sheet, first set up while closed on this path, finds its texts.
            Game.Run(commands, "click UI/MovingUI/RightButtons/RoleInfoButton", "wait 1");
            // The dump's escaped newlines mean the table's text is "1", three line breaks, then
            // "3".
            Assert.Contains("Text : TextMeshProUGUI(text \"1\\n\\n\\n3\")", Commands.Dump("UI/TabUI/TabPanel/RoleInfoUI/Tables/TablePointRange"));
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void TheInRunMenuOpensWithEscapeShowsItsSettingsAndQuitsToTheMainMenu()
        {
            Commands commands = Game.LevelZeroRun(Game.NewFolder(), 2);
            Game.Run(commands, "key escape", "wait 1");
            Assert.Contains("ButtonGiveUp : Button", Commands.Dump("OptionMenu/Canvas/OptionMenu"));
            Game.Run(commands, "click OptionMenu/Canvas/OptionMenu/ButtonSettings", "wait 1");
            Assert.Contains("MasterVolume : Slider", Commands.Dump("OptionMenu/Canvas/Settings"));
            Game.Run(commands, "click OptionMenu/Canvas/Settings/ButtonBack", "wait 1");
            // The empty dump shows Back closed the settings panel; the option menu's own Back then
            // closes the menu.
            Assert.Equal("", Commands.Dump("OptionMenu/Canvas/Settings"));
            Game.Run(commands, "click OptionMenu/Canvas/OptionMenu/ButtonBack", "wait 1");
            Assert.Equal("", Commands.Dump("OptionMenu/Canvas/OptionMenu"));

            // The HUD's menu button opens it too; Quit goes back to the "Start" scene.
            Game.Run(commands, "click UI/MovingUI/RightButtons/MenuButton", "wait 1", "click OptionMenu/Canvas/OptionMenu/ButtonQuit", "wait 3");
            Assert.Equal("Start", SceneManager.GetActiveScene().name);
            // Quitting leaves only the Start scene loaded, not Start alongside the game scene.
            Assert.Equal(1, SceneManager.sceneCount);
            Assert.Contains("ButtonOK : Button", Commands.Dump("Canvas/StartTips"));
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void ClearingTheThirdLevelUnlocksTheClasssSecondAbilityOnTheClassScreen()
        {
            string folder = Game.NewFolder();
            Commands commands = Game.LevelZeroRun(folder, 2);
            // GameDef's editor button "pass this level" stands for each boss beaten: levels 0, 1 and 2.
            for (int level = 0; level < 3; level++)
            {
                GameDef.Get.Pass();
                Game.Until(commands, () => Game.State() == "Main: BuildUpAfterLevel");
                Game.Run(commands, "click UI/LearnUI/Cover/Panel/ChooseContainer/Choose0", "wait 1", $"click {Build}/GoButtonBg/Go", "wait 8");
            }
            Assert.Equal((3, "Main: Idle"), (GameDef.Get.Player.Level, Game.State()));

            // PlayerPrefs are written out before the reboot so the new boot reads them.
            UnityEngine.PlayerPrefs.Save();
            commands = Game.Boot(folder);
            Game.Run(commands, "click Canvas/MainMenu/ButtonNewGame", "wait 1", "tap Canvas/ChooseClass/Slot0/ActiveAbility");
            // AbilityIndex 1 means slot 0's class now has its second ability chosen (index 0 is
            // the first).
            Assert.Equal(1, Engine.Find("Canvas/ChooseClass").GetComponent<UIFormChooseClass>().GetClassChooseData(0).AbilityIndex);
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void TheInRunSettingsShowTheStoredGameSpeedAndSetItInTenths()
        {
            Commands commands = Game.LevelZeroRun(Game.NewFolder(), 2);
            // The speed is stored before the settings panel opens, so the slider must read it.
            UnityEngine.PlayerPrefs.SetFloat("GameSpeed", 1.5f);
            Game.Run(commands, "key escape", "wait 1", "click OptionMenu/Canvas/OptionMenu/ButtonSettings", "wait 1");
            // The slider works in tenths above 1: a speed of 1.5 shows as 5 of 0..10, and sliding
            // to 8 below sets 1.8.
            Assert.Contains("GameSpeedSlider : Slider(value 5 of 0..10)", Commands.Dump("OptionMenu/Canvas/Settings"));
            Assert.Equal(1.5f, UnityEngine.PlayerPrefs.GetFloat("GameSpeed"));
            Game.Run(commands, "slide OptionMenu/Canvas/Settings/GameSpeedSlider 8");
            // The new speed is both stored in PlayerPrefs and applied to Time.timeScale.
            Assert.Equal((1.8f, 1.8f), (UnityEngine.PlayerPrefs.GetFloat("GameSpeed"), UnityEngine.Time.timeScale));
            Assert.Empty(Engine.Exceptions);
        }
    

        /// <summary>
        /// Reads the name shown in the item tip; two tests use it.
        /// </summary>
        private static string TipsName()
        {
            return Game.Text("UI/ItemTip/ItemTipsBG/Name");
        }

        [Fact]
        public void TheDeathScreensUnlockedEquipmentShowsItsTipWhilePressed()
        {
            Commands commands = Game.LevelZeroRun(Game.NewFolder(), 2);
            var equipment = GameManagerEntry.GetManager<RensaNix.SyreTia.Data.DataManager>().GetEquipmentEntity(2002, 0);
            // The equipment is unlocked before giving up, so the death screen lists it.
            GameDef.Get.Player.AddUnlockEquip(equipment);
            Game.GiveUp(commands);
            const string icon = "UI/DeadInfoUI/Panel/Bg/Bg/Scroll View/Viewport/Content/EquipIcon(Clone)/Image";
            // The icon is on the pooled copy's own image, the copy's first child (no blank pool child before it).
            Transform shown = Engine.Find("UI/DeadInfoUI/Panel/Bg/Bg/Scroll View/Viewport/Content").transform.GetChild(0);
            // No SimpleObjectPool is inside the copy, so its first child is the icon image and not
            // a blank pool child.
            Assert.Empty(shown.GetComponentsInChildren<SimpleObjectPool>());
            // Assert.Same checks it is the same sprite object as the equipment's icon.
            Assert.Same(equipment.Icon, shown.GetChild(0).GetComponent<Image>().sprite);
            Assert.Contains("Image : Image(sprite \"Equip2002\")", Commands.Dump(icon));
            commands.Run("longpress " + icon);
            Assert.Equal(equipment.Name, TipsName());
            // After the press ends, the tip is closed.
            Assert.Equal("", Commands.Dump("UI/ItemTip"));
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void ARunQuitInTheBuildUpAfterALevelGoesBackThereWhenContinued()
        {
            string folder = Game.NewFolder();
            Commands commands = Game.Boot(folder);
            Game.NewRun(commands, false);
            // Choose0 on the lesson's question leads straight to the build-up after a level, as in
            // the first test; the run is left there.
            Game.Run(commands, "click UI/LearnUI/Cover/Panel/ChooseContainer/Choose0", "wait 1");
            Assert.Equal("Main: BuildUpAfterLevel", Game.State());

            commands = Game.Continue(folder);
            // Continue brings the run back to the same build-up state.
            Assert.Equal("Main: BuildUpAfterLevel", Game.State());
            Game.Run(commands, "click UI/LearnUI/Cover/Panel/ChooseContainer/Choose0", "wait 1", $"click {Build}/GoButtonBg/Go", "wait 8");
            // The run goes on at level 0, the level the skip saved.
            Assert.Equal((0, "Main: Idle"), (GameDef.Get.Player.Level, Game.State()));
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void APassRecordShowsItsEquipmentWithItsTipWhilePressed()
        {
            // The equipment from the first chest is held when the last boss counts as beaten, so
            // the pass record lists it.
            Commands commands = WithTheFirstChestsEquipment();
            GameDef.Get.Pass2();
            Game.Until(commands, () => Game.State() == "Main: PassInfo");
            commands.Run("wait 1");
            const string equip = "UI/PassInfoUI/Panel/Scroll View/Viewport/Content/Item(Clone)/BgContent/Equip";
            // The record's equipment slots are named by index, and slot 0 shows piece 1503.
            Assert.Contains("0 : Image(sprite \"Equip1503\")", Commands.Dump(equip));
            commands.Run($"longpress {equip}/0");
            // The tip's name is compared with the name in the data manager's equipment data for
            // 1503, turned into a string.
            Assert.Equal(GameManagerEntry.GetManager<RensaNix.SyreTia.Data.DataManager>().GetEquipmentData(1503).Name.ToString(), TipsName());
            Assert.Empty(Engine.Exceptions);
        }
    }
}
