using System.Collections.Generic;
using Player;
using RensaNix.SyreTia.Data;
using RensaNix.SyreTia.Data.Equip;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.GameFramework.Christina;
using RensaNix.SyreTia.GameFramework.LoadSave;
using RensaNix.SyreTia.GameFramework.Template;
using RensaNix.SyreTia.Map;
using RensaNix.SyreTia.Utility;
using Stubs;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>The modes of a run: hard mode's curses, and endless mode's world rounds.</summary>
    public class RunModeTests
    {
        private const string Chest = Game.Chest;
        private const string Build = Game.BuildUp;

        /// <summary>A clear of this mode in the save, as a cleared run leaves it (class 0, 600 s), then a fresh start
        /// of the player with both generators from this seed and the lessons turned off: the main menu.</summary>
        private static Commands AfterAClear(string folder, int seed, int mode = LoadSave.Mode.Normal)
        {
            Game.Boot(folder);
            LoadSave save = SingletonBehaviour<LoadSave>.Instance;
            ArchiveRoleData role = GameManagerEntry.GetManager<DataManager>().ClassCache[0].ToArchiveRoleData(0);
            save.Unlock.PassInfoList.Add(new PassInfo(mode, 1, "Default", 600, role, new List<ArchiveEquipmentData>()));
            save.SaveUnlockOnly();
            PlayerPrefs.Save();
            UnityEngine.Random.InitState(seed);
            ZzRandom.InitState(seed);
            Commands commands = Game.Boot(folder);
            Game.Run(commands, "click Canvas/MainMenu/ButtonSettings", "toggle Canvas/Settings/LearnTipsPanel/Toggle off", "key escape", "wait 1");
            return commands;
        }

        [Fact]
        public void AnEndlessWorldRoundsFaithUpgradesAreKeptAndRaiseTheNextRunsStats()
        {
            // Endless mode opens after a hard clear; its first idle asks for one curse (world round 0).
            Commands commands = AfterAClear(Game.NewFolder(), 1, LoadSave.Mode.High);
            Game.Run(commands, "click Canvas/MainMenu/Buttonmode", "click Canvas/GameMode/ButtonInfiniteMode", "click Canvas/GameMode/Confirm/ButtonYes");
            Game.NewRun(commands, false);
            Game.Run(commands, "click UI/CurseSelectUI/Bg/Panel/Curse0", "wait 1");

            // GameDef's editor button "pass this level" stands for each boss beaten: the world round's five levels,
            // each through the build-up after a level; the last is the round's pass, and the faith window opens.
            for (int level = 0; level < 4; level++)
            {
                GameDef.Get.Pass();
                Game.Until(commands, () => Game.State() == "Main: BuildUpAfterLevel");
                Game.Run(commands, "click UI/LearnUI/Cover/Panel/ChooseContainer/Choose0", $"click {Build}/GoButtonBg/Go", "wait 8");
                Assert.Equal((level + 1, "Main: Idle"), (GameDef.Get.Player.Level, Game.State()));
            }
            GameDef.Get.Pass();
            commands.Run("wait 6");
            Assert.Equal("Main: PassInfo", Game.State());
            // Five tries, each at 100% while an ability is five levels behind: one for each of the four.
            Assert.Contains("x5", Commands.Dump("UI/FaithUI/Panel/Bg1/KilledBoss"));
            for (int i = 0; i < 4; i++)
            {
                Game.Run(commands, $"click UI/FaithUI/Panel/Bg2/Ab{i}/B{i}");
            }
            Assert.Equal(new[] {1, 1, 1, 1}, SingletonBehaviour<LoadSave>.Instance.LoadUnlock().EndlessUpNewIns.AbiLevel);

            // The next run (level 0 again, after the build-up) starts with the upgrades: HP +5, attack +1.
            Game.Run(commands, "click UI/FaithUI/Panel/Go/Button", "wait 3", $"click {Build}/GoButtonBg/Go", "wait 8");
            Assert.Equal((0, "Main: Idle"), (GameDef.Get.Player.Level, Game.State()));
            var player = GameManagerEntry.GetManager<ChristinaManager>().Player;
            Assert.Equal((45, 5), (player.MaxHp, player.Attack));
            Assert.Empty(Engine.Exceptions);
        }

        /// <summary>A new run at hard level 1 (picked on the GameMode form after a normal clear), seed 3: the board's first
        /// idle asks for its curse.</summary>
        private static Commands HardRun()
        {
            Commands commands = AfterAClear(Game.NewFolder(), 3);
            Game.Run(commands, "click Canvas/MainMenu/Buttonmode", "click Canvas/GameMode/ButtonHellMode",
                "click Canvas/GameMode/ModeLevel/Level1", "click Canvas/GameMode/Confirm/ButtonYes");
            Game.NewRun(commands, false);
            return commands;
        }

        [Fact]
        public void CursesOnTheMapCutGainsCapTheMoneyAndMakeHungerWound()
        {
            Commands commands = HardRun();
            Game.Run(commands, "click UI/CurseSelectUI/Bg/Panel/Curse0", "wait 1");
            RensaNix.SyreTia.Map.Player player = GameDef.Get.Player;
            var role = GameManagerEntry.GetManager<ChristinaManager>().Player;
            // The level's curses as a saved run brings them back.
            void Cursed(params int[] ids)
            {
                GameDef.Get.CurseIns.Load(new CurseSave {HardLevel = new List<AnArray> {new AnArray(), new AnArray {CursesIds = new List<int>(ids)}}});
                GameDef.Get.CurseIns.InitCursesWithSelectUI(null);
            }

            // 2: hunger gains cut by 20%, by 40% when picked twice; 3: HP gains cut by 20%.
            Cursed(2);
            player.Starve = 10;
            player.Starve += 10;
            Assert.Equal(18, player.Starve);
            Cursed(2, 2);
            player.Starve += 10;
            Assert.Equal(24, player.Starve);
            Cursed(3);
            player.UpdateHp(-20);
            player.UpdateHp(10);
            Assert.Equal(role.MaxHp - 12, role.Hp);

            // 8: money stops at 50; 16: hunger lost costs as much HP.
            Cursed(8);
            player.Money = 80;
            Assert.Equal(50, player.Money);
            Cursed(16);
            int hp = role.Hp;
            player.Starve -= 3;
            Assert.Equal(hp - 3, role.Hp);

            // 7: each move costs a coin.
            Cursed(7);
            player.Money = 10;
            commands.Run("click UI/MovingUI/RightButtons/Go");
            Game.Until(commands, () => Game.State() == "Main: ShowCellInfo");
            Assert.Equal(9, player.Money);

            // Without them, gains are whole again.
            Cursed(9);
            player.Money = 80;
            Assert.Equal(80, player.Money);
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void HardModesFirstIdleAsksForACurseWhichIsKeptAndAltersTheRun()
        {
            // Hard level 1 from the GameMode form, then a new run: the board's first idle offers three of level 1's
            // curses (seed 3: the first costs one more hunger a move) for one pick.
            Commands commands = HardRun();
            const string select = "UI/CurseSelectUI/Bg";
            Assert.Contains("选择一个诅咒（还剩1个）", Commands.Dump(select + "/Title"));
            Assert.Contains("每次移动额外消耗1点饱食度。", Commands.Dump(select + "/Panel/Curse0"));
            Game.Run(commands, $"click {select}/Panel/Curse0", "wait 1");
            Assert.Equal("", Commands.Dump("UI/CurseSelectUI"));

            // The pick (curse 9) is the run's curse, and the save keeps it for hard level 1.
            Curse curses = GameDef.Get.CurseIns;
            Assert.True(curses.IsMeetOut(9).Result);
            Assert.False(curses.IsMeetOut(7).Result);
            Assert.Equal(new List<int> {9}, SingletonBehaviour<LoadSave>.Instance.LoadUnlock().CurseIns.HardLevel[1].CursesIds);

            // A walk costs the dice's count of hunger, and the curse one more.
            Game.Run(commands, "click UI/MovingUI/RightButtons/Go", "wait 0.5");
            int dice = int.Parse(Commands.Dump("GameDef/Player/SortingGroup/map_dice_A/Number/Text").Split('"')[1]);
            Game.Until(commands, () => Game.State() == "Main: ShowCellInfo");
            Assert.Equal(30 - dice - 1, GameDef.Get.Player.Starve);
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void AFaithAbilitysIconShowsItsTipWhilePressed()
        {
            Commands commands = AfterAClear(Game.NewFolder(), 1, LoadSave.Mode.High);
            Game.Run(commands, "click Canvas/MainMenu/Buttonmode", "click Canvas/GameMode/ButtonInfiniteMode", "click Canvas/GameMode/Confirm/ButtonYes");
            Game.NewRun(commands, false);
            Game.Run(commands, "click UI/CurseSelectUI/Bg/Panel/Curse0", "wait 1", "click UI/MovingUI/RightButtons/EndlessButton", "wait 1",
                "longpress UI/FaithUI/Panel/Bg2/Ab1/Bg1/AbIcon");
            Assert.Equal(I2.Loc.ScriptLocalization.UI_Faith.AttackTitle, Game.Text("UI/ToolTipBg/ToolTip/Title"));
            Assert.Equal("", Commands.Dump("UI/ToolTipBg"));
            Assert.Empty(Engine.Exceptions);
        }
    }
}
