using System.Collections.Generic;
using System.Linq;
using Player;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.GameFramework.Christina;
using RensaNix.SyreTia.GameFramework.IAP;
using RensaNix.SyreTia.GameFramework.LoadSave;
using RensaNix.SyreTia.GameFramework.Template;
using RensaNix.SyreTia.Map;
using Stubs;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>The map's jobs, driven with the player's commands as the README's "A run on the board" shows.</summary>
    public class MapTests
    {
        [Fact]
        public void GoRollsTheDiceAndWalksThatManyCellsAtTheCostOfHungerAndTime()
        {
            Commands commands = Game.LevelZeroRun(Game.NewFolder(), 2);
            RensaNix.SyreTia.Map.Player player = GameDef.Get.Player;
            Vector3 start = player.transform.position;
            float time = player.TimeDay;

            Game.Run(commands, "click UI/MovingUI/RightButtons/Go", "wait 0.5");
            int dice = int.Parse(Commands.Dump("GameDef/Player/SortingGroup/map_dice_A/Number/Text").Split('"')[1]);
            for (int frame = 0; frame < 300 && Game.State() != "Main: ShowCellInfo"; frame++)
            {
                commands.Run("frames 1");
            }
            commands.Run("frames 5");

            // The walk is over: the cell's info shows, and the dice's count of steps cost hunger and time.
            Assert.InRange(dice, 1, 6);
            Assert.NotEqual(start, player.transform.position);
            Assert.Equal(30 - dice, player.Starve);
            Assert.Contains($"StarveText : TextMeshProUGUI(text \"{30 - dice}/30\")", Commands.Dump("UI/MovingUI/TimeHpStarve"));
            Assert.Contains("HpText : TextMeshProUGUI(text \"40/40\")", Commands.Dump("UI/MovingUI/TimeHpStarve"));
            Assert.True(player.TimeDay > time);
            Assert.Contains("DialogUI : DialogUIManager", Commands.Dump("UI/DialogUI"));
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void ContinueBringsTheSavedRunBackOnTheSameBoard()
        {
            string folder = Game.NewFolder();
            Commands commands = Game.LevelZeroRun(folder, 2);
            Game.Run(commands, "click UI/MovingUI/RightButtons/Go", "wait 5");
            RensaNix.SyreTia.Map.Player player = GameDef.Get.Player;
            (Vector3 at, float starve, float time, int level, int hp) saved =
                (player.transform.position, player.Starve, player.TimeDay, player.Level, GameManagerEntry.GetManager<ChristinaManager>().PlayerRole.Save().CurrentHp);
            List<string> board = Game.Board();
            Assert.True(board.Count > 10, string.Join(", ", board));

            PlayerPrefs.Save();
            // Main menu Continue, the archive's slot, then Loading and the Main scene.
            commands = Game.Boot(folder);
            Game.Run(commands, "click Canvas/MainMenu/ButtonContinue", "wait 1");
            Assert.Contains("ArchiveInfo", Commands.Dump("Canvas/SelectArchive/ButtonArchive"));
            Game.Run(commands, "click Canvas/SelectArchive/ButtonArchive", "wait 7");

            player = GameDef.Get.Player;
            Assert.Equal(saved, (player.transform.position, player.Starve, player.TimeDay, player.Level,
                GameManagerEntry.GetManager<ChristinaManager>().PlayerRole.Save().CurrentHp));
            Assert.Equal(board, Game.Board());
            Assert.StartsWith("Main: ", Game.State());
            Assert.Empty(Engine.Exceptions);
        }
    
        [Fact]
        public void AChestsGetAllTakesItsBattlePropIntoTheBattlePackAndItsCoins()
        {
            Commands commands = Game.LevelZeroRun(Game.NewFolder(), 1);
            const string panel = "UI/TreasureUI/baoxiang/baoxiang_0/ShowItemPanel";
            // This board's first throw finds two chests: equipment, left with Abandon, then a battle prop and coins.
            Game.Run(commands, "click UI/MovingUI/RightButtons/Go", "wait 5", $"click {panel}/AbandonButton/Button", "wait 3");
            Assert.Contains("Image(sprite \"Item3201\")", Commands.Dump(panel));
            Assert.Contains("Image(sprite \"Coin\")", Commands.Dump(panel));
            Assert.Equal(0, GameDef.Get.Player.Money);

            Game.Run(commands, $"click {panel}/GetAllButton/Button", "wait 3");
            Assert.Equal(2, GameDef.Get.Player.Money);
            Assert.Contains("Text : TextMeshProUGUI(text \"2\")", Commands.Dump("UI/MovingUI/RightButtons/Money"));
            Assert.Contains("Image(sprite \"Item3201\")", Commands.Dump("UI/PackUI/PackForBattle"));
            Assert.Empty(Engine.Exceptions);
        }
    
        private const string Chest = Game.Chest;

        /// <summary>This board's first throw opens a chest of two pieces of equipment; the first (seed 1: a pair of
        /// earrings, attack +2, a dice ability) is taken through its tip.</summary>
        private static Commands TakeTheFirstEquipment(int seed = 1)
        {
            Commands commands = Game.LevelZeroRun(Game.NewFolder(), seed);
            Game.Run(commands, "click UI/MovingUI/RightButtons/Go", "wait 5", $"click {Chest}/ItemSlot0/Item", "wait 1");
            Assert.Contains("Text : TextMeshProUGUI(text \"拿取\")", Commands.Dump("UI/ItemTip/ButtonGroup/Get"));
            Game.Run(commands, "click UI/ItemTip/ButtonGroup/Get/Button", "wait 2");
            return commands;
        }

        private static int Attack()
        {
            return GameManagerEntry.GetManager<ChristinaManager>().Player.Attack;
        }

        [Fact]
        public void EquipmentTakenFromAChestGoesOnTheBarAndDroppingItTakesItsAttackAway()
        {
            Commands commands = TakeTheFirstEquipment();
            Assert.Contains("Item : Image(sprite \"Equip1004\")", Commands.Dump("UI/EquipBar/ItemSlot0"));
            Assert.Equal(6, Attack());
            // An empty slot tells what it takes while pressed: the dice equipment's slots (0..2), the gems' (3..5).
            var shown = new List<string>();
            foreach (int slot in new[] {1, 4})
            {
                string item = $"UI/EquipBar/ItemSlot{slot}/Item";
                Engine.Find(item).GetComponent<DigitalRubyShared.LongPressGestureRecognizerComponentScript>().GestureStateUpdated
                    .AddListener(_ => shown.Add(Game.Shown("UI/ItemTip") ? Game.Text("UI/ItemTip/ItemTipsBG/Name") : ""));
                commands.Run("longpress " + item);
            }
            Assert.Equal(new[] {"饰品", "", "宝石", ""}, shown);

            // The bar's slot opens the tip with Drop (and no Use for equipment).
            Game.Run(commands, "click UI/EquipBar/ItemSlot0/Item", "wait 1");
            Assert.Contains("Text : TextMeshProUGUI(text \"丢弃\")", Commands.Dump("UI/ItemTip/ButtonGroup/Cancel"));
            Assert.Equal("", Commands.Dump("UI/ItemTip/ButtonGroup/Get"));
            Game.Run(commands, "click UI/ItemTip/ButtonGroup/Cancel/Button", "wait 2");
            Assert.DoesNotContain("Item : Image(sprite \"Equip1004\")", Commands.Dump("UI/EquipBar"));
            Assert.Equal(4, Attack());
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void RoleInfoBindsTheEquipmentsDiceAbilityToAnotherDiceAndUnbindsIt()
        {
            Commands commands = TakeTheFirstEquipment();
            RensaNix.SyreTia.Role.PlayerRole role = GameManagerEntry.GetManager<ChristinaManager>().PlayerRole;
            string Binds() => string.Join(",", role.Save().CardPointDatas.ConvertAll(card => card.BindAbility));
            // Equipped, its dice ability goes to the first free dice.
            Assert.Equal("3,0,0", Binds());

            const string table = "UI/TabUI/TabPanel/RoleInfoUI/Tables/TableAbility";
            Game.Run(commands, "click UI/MovingUI/RightButtons/RoleInfoButton", "wait 1");
            Assert.Contains("0Dropdown : Dropdown(value 1", Commands.Dump(table + "/Row0"));
            Game.Run(commands, $"select {table}/Row1/1Dropdown 1", "wait 1");
            Assert.Equal("0,3,0", Binds());
            Game.Run(commands, $"select {table}/Row1/1Dropdown 0", "wait 1");
            Assert.Equal("0,0,0", Binds());
            // A second copy of the equipment, with the same dice ability, on the bar: the sheet opens again.
            var bar = GameManagerEntry.GetManager<EquipBarUIManager>();
            bar.LoadEquip(1, bar.GetAllDiceEquips()[0].Id);
            Game.Run(commands, "key escape", "wait 1", "click UI/MovingUI/RightButtons/RoleInfoButton", "wait 1");
            Assert.True(Game.Shown(table + "/Row0/0Dropdown"));
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void ARoleSheetDropdownsListIsOpenOnlyWhileAPickIsMadeAndItsHighlightGoesOffAfter()
        {
            Commands commands = TakeTheFirstEquipment();
            const string dropdown = "UI/TabUI/TabPanel/RoleInfoUI/Tables/TableAbility/Row1/1Dropdown";
            Game.Run(commands, "click UI/MovingUI/RightButtons/RoleInfoButton", "wait 1");
            Assert.DoesNotContain("Dropdown List", Commands.Dump(dropdown));
            // Pointed at, a slot lights its row and shows its equipment's tip (RoleInfoUITip, by an EventTrigger): the
            // bound slot picked again; its list closed, both go out.
            const string bound = "UI/TabUI/TabPanel/RoleInfoUI/Tables/TableAbility/Row0/0Dropdown";
            commands.Run($"select {bound} 1");
            Assert.Contains($"Title : TextMeshProUGUI(text \"{GameManagerEntry.GetManager<RoleInfoUIManager>().GetEquip(0).Name}\")", Commands.Dump(bound));
            Assert.True(Game.Shown("UI/TabUI/TabPanel/RoleInfoUI/Bg1/light0"));
            commands.Run("frames 1");
            Assert.False(Game.Shown("UI/TabUI/TabPanel/RoleInfoUI/Bg1/light0") || Game.Shown(bound + "/ToolTipBg"));
            Game.Run(commands, $"select {dropdown} 1", "wait 1");
            Assert.False(Game.Shown("UI/TabUI/TabPanel/RoleInfoUI/Bg1/light1"));
            Assert.DoesNotContain("Dropdown List", Commands.Dump(dropdown));
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void TheCollectionTabsShowTheCollectedStoriesAndTheAchievements()
        {
            Commands commands = Game.LevelZeroRun(Game.NewFolder(), 2);
            const string page = "UI/TabUI/TabPanel/StoryCollect";
            Game.Run(commands, "click UI/MovingUI/RightButtons/RoleInfoButton", "wait 1", "toggle UI/TabUI/TabPanel/TabContainer/TabTwo on", "wait 1");
            Assert.Equal("", Commands.Dump("UI/TabUI/TabPanel/RoleInfoUI"));
            Assert.Contains("已收集故事：1/17", Commands.Dump(page + "/Panel/Count"));
            // Only the group holding a collected story (1600, the shop's) has its button.
            string groups = Commands.Dump(page + "/Panel/Scroll View/Viewport/Content");
            Assert.Contains("Group6 : Button", groups);
            Assert.DoesNotContain("Group0", groups);
            Game.Run(commands, $"click \"{page}/Panel/Scroll View/Viewport/Content/Group6\"", "wait 1");
            Assert.DoesNotContain("LOCKED", Commands.Dump(page + "/Content/Mask/Text"));

            Game.Run(commands, "toggle UI/TabUI/TabPanel/TabContainer/TabThree on", "wait 1");
            Assert.Equal("", Commands.Dump(page));
            Assert.Contains("Achievement : AchieveCollectUIManager", Commands.Dump("UI/TabUI/TabPanel/Achievement"));
            Assert.Empty(Engine.Exceptions);
        }
    
        [Fact]
        public void AMissionDoneGivesItsCoinsAndTenCoinsRefreshIt()
        {
            // This run's mission (seed 101) is to drop a piece of equipment, for 15 coins; its first chest holds one.
            Commands commands = TakeTheFirstEquipment(101);
            const string mission = "UI/MovingUI/Mission";
            Assert.Contains("丢弃装备（0/1）", Commands.Dump(mission));
            int money = GameDef.Get.Player.Money;
            Game.Run(commands, $"click {Chest}/AbandonButton/Button", "wait 3", "click UI/EquipBar/ItemSlot0/Item", "wait 1", "click UI/ItemTip/ButtonGroup/Cancel/Button", "wait 2");
            Assert.Contains("丢弃装备（1/1）", Commands.Dump(mission));

            // The award comes in the chest's window: its coins are taken with Get all.
            Game.Run(commands, $"click {mission}/GetRewardButton", "wait 3");
            Assert.Contains("Image(sprite \"Coin\")", Commands.Dump(Chest));
            Game.Run(commands, $"click {Chest}/GetAllButton/Button", "wait 3");
            Assert.Equal(money + 15, GameDef.Get.Player.Money);
            Assert.DoesNotContain("丢弃装备", Commands.Dump(mission));
            string next = Commands.Dump(mission + "/MissionDesc");

            // Refresh asks first, then takes 10 coins for another mission.
            Game.Run(commands, $"click {mission}/RefreshButton", "wait 1", "click UI/SelectPanel/Buttons/Yes", "wait 2");
            Assert.Equal(money + 5, GameDef.Get.Player.Money);
            Assert.NotEqual(next, Commands.Dump(mission + "/MissionDesc"));
            Assert.Empty(Engine.Exceptions);
        }
    
        [Fact]
        public void UsingAPropFromThePackAppliesItAndUsesItUp()
        {
            // This board's first chest (seed 27) holds an ointment and a money bag (5 to 10 coins), taken with Get all; the
            // walk ends at a healer, declined.
            Commands commands = Game.LevelZeroRun(Game.NewFolder(), 27);
            Game.Run(commands, "click UI/MovingUI/RightButtons/Go", "wait 5", $"click {Chest}/AbandonButton/Button", "wait 3",
                $"click {Chest}/GetAllButton/Button", "wait 8", "click UI/MainEventUI/Panel/ChooseContainer/Choose1", "wait 3");
            Assert.Equal("Main: Idle", Game.State());
            const string pack = "UI/PackUI/Pack/PackListUI/PackList";
            Assert.Contains("Item : Image(sprite \"Item4\")", Commands.Dump(pack + "/ItemSlot1"));
            int money = GameDef.Get.Player.Money;

            Game.Run(commands, $"click {pack}/ItemSlot1/Item", "wait 1");
            Assert.Contains("钱袋", Commands.Dump("UI/ItemTip/ItemTipsBG/Name"));
            Assert.Contains("使用", Commands.Dump("UI/ItemTip/ButtonGroup/Get"));
            Game.Run(commands, "click UI/ItemTip/ButtonGroup/Get/Button", "wait 3");
            Assert.InRange(GameDef.Get.Player.Money, money + 5, money + 10);
            Assert.DoesNotContain("Item4", Commands.Dump(pack));
            Assert.Empty(Engine.Exceptions);
        }
    
        /// <summary>A new level-0 run on this seed, whose first throw ends on a cell whose event waits.</summary>
        private static Commands FirstCell(int seed)
        {
            Commands commands = Game.LevelZeroRun(Game.NewFolder(), seed);
            Game.Run(commands, "click UI/MovingUI/RightButtons/Go", "wait 6");
            Assert.Equal("Main: CellEvent", Game.State());
            return commands;
        }

        [Fact]
        public void AGainCellOffersThreeFindsAndTheOneTakenChangesTheRole()
        {
            // Seed 4: the first cell is a gain (RoleEventEnum.Gain): three of the level's finds, one to take.
            Commands commands = FirstCell(4);
            const string choices = "UI/MainEventUI/Panel/ChooseContainer";
            Assert.Contains("拿取（攻击1~1）", Commands.Dump(choices + "/Choose0"));
            Assert.Contains("Choose2", Commands.Dump(choices));
            int attack = Attack();
            Game.Run(commands, $"click {choices}/Choose0", "wait 2");
            Assert.Equal(attack + 1, Attack());
            Game.Until(commands, () => Game.State() == "Main: Idle", 300);
            Assert.Equal("Main: Idle", Game.State());
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void ARandomEventsChoiceIsPlayedAndTheBoardGoesOn()
        {
            // Seed 1: past the dice's chest, the walk ends on a random event, an overturned cart: coins (5 to 10) or goods.
            Commands commands = Game.LevelZeroRun(Game.NewFolder(), 1);
            Game.Run(commands, "click UI/MovingUI/RightButtons/Go", "wait 5", $"click {Chest}/AbandonButton/Button", "wait 3",
                $"click {Chest}/GetAllButton/Button", "wait 8");
            Assert.Equal("Main: CellEvent", Game.State());
            Assert.Contains("一辆马车侧翻在地", Commands.Dump("UI/MainEventUI/Panel/BgText"));
            int money = GameDef.Get.Player.Money;
            Game.Run(commands, "click UI/MainEventUI/Panel/ChooseContainer/Choose1", "wait 1");
            Assert.InRange(GameDef.Get.Player.Money, money + 5, money + 10);
            Assert.Equal("", Commands.Dump("UI/MainEventUI"));
            Game.Until(commands, () => Game.State() == "Main: Idle", 300);
            Assert.Equal("Main: Idle", Game.State());
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void AStoryCellsEventIsCollectedAndItsChoicePlayed()
        {
            // Seed 5, played on (as Game.Play does) to its first story cell: the story's first page, collected as it shows.
            Commands commands = Game.LevelZeroRun(Game.NewFolder(), 5);
            Game.Play(commands, () => Game.State() == "Main: CellEvent" && BoardManager.GetCurrentNode().nodeEvent.otherParams[0] == 5f);
            commands.Run("wait 1");
            Assert.Equal(new[] {5f, 1000f, 1002f}, BoardManager.GetCurrentNode().nodeEvent.otherParams);
            Assert.True(SingletonBehaviour<LoadSave>.Instance.Unlock.StoryCollectExist(1000));
            Assert.Contains("Choose1 : Button", Commands.Dump("UI/MainEventUI/Panel/ChooseContainer"));

            // Its first answer: rest and drink (HP 3 to 5), after a wound (the map's own HP change).
            var role = GameManagerEntry.GetManager<ChristinaManager>().Player;
            GameDef.Get.Player.UpdateHp(-10);
            int hp = role.Hp;
            Game.Run(commands, "click UI/MainEventUI/Panel/ChooseContainer/Choose0", "wait 2");
            Assert.InRange(role.Hp, hp + 3, hp + 5);
            Game.Until(commands, () => Game.State() == "Main: Idle", 300);
            Assert.Equal("Main: Idle", Game.State());

            // The collection tab counts it beside the shop's story.
            Game.Run(commands, "wait 3", "click UI/MovingUI/RightButtons/RoleInfoButton", "wait 1", "toggle UI/TabUI/TabPanel/TabContainer/TabTwo on", "wait 1");
            Assert.Contains("已收集故事：2/17", Commands.Dump("UI/TabUI/TabPanel/StoryCollect/Panel/Count"));
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void AHealersTonicIsATimedEffectShownInTheHudWithItsRounds()
        {
            // Seed 13: the first cell is a random event, a healer; her tonic is armor for a few rounds.
            Commands commands = FirstCell(13);
            Assert.Contains("讨一剂补药（数轮内获得护甲）", Commands.Dump("UI/MainEventUI/Panel/ChooseContainer/Choose2"));
            var role = GameManagerEntry.GetManager<ChristinaManager>().Player;
            int armor = role.InitArmor;
            Game.Run(commands, "click UI/MainEventUI/Panel/ChooseContainer/Choose2", "wait 2");
            EventContinue tonic = GameManagerEntry.GetManager<EventManager>().EventSave.Single();
            Assert.Equal(armor + (int) tonic.value, role.InitArmor);
            string hud = Commands.Dump("UI/MovingUI/ContinueEvents/Viewport/Content");
            Assert.Contains("Image : Image(sprite \"ArmorUp\")", hud);
            Assert.Contains($"Value : TextMeshProUGUI(text \"{(int) tonic.value}\")", hud);
            Assert.Contains($"Round : TextMeshProUGUI(text \"{tonic.round}\")", hud);
            // Its icon, a copy of EventManager.ContinueSprite, shows the effect while pressed.
            commands.Run("longpress UI/MovingUI/ContinueEvents/Viewport/Content/WaveIcon(Clone)");
            Assert.Equal(I2.Loc.ScriptLocalization.Data_MapInScript_MovingUITip.MovingTipEventContinueTitle, Game.Text("UI/ToolTipBg/ToolTip/Title"));
            Assert.Contains($">+{(int) tonic.value}</color> <color=#382C16>护甲（持续）", Game.Text("UI/ToolTipBg/ToolTip/Desc"));
            Assert.Equal("", Commands.Dump("UI/ToolTipBg"));
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void ATreasureCellOpensItsChestWithTheRewardsItsEventRolled()
        {
            // Seed 16: the first cell is a chest of three pieces of equipment, then a prop and coins.
            Commands commands = FirstCell(16);
            Assert.Contains("Image(sprite \"Equip1503\")", Commands.Dump(Chest + "/ItemSlot0"));
            Assert.Contains("Image(sprite \"Equip1003\")", Commands.Dump(Chest + "/ItemSlot2"));
            Game.Run(commands, $"click {Chest}/ItemSlot0/Item", "wait 1", "click UI/ItemTip/ButtonGroup/Get/Button", "wait 2");
            Assert.Contains("Item : Image(sprite \"Equip1503\")", Commands.Dump("UI/EquipBar"));

            // One piece of equipment is taken from a chest; its prop comes next, taken with Get all.
            commands.Run("wait 3");
            Assert.Contains("Image(sprite \"Item1001\")", Commands.Dump(Chest + "/ItemSlot0"));
            Game.Run(commands, $"click {Chest}/GetAllButton/Button", "wait 3");
            Assert.NotNull(GameManagerEntry.GetManager<PackListUIManager>().FindItem(1001));
            Game.Until(commands, () => Game.State() == "Main: Idle", 300);
            Assert.Equal("Main: Idle", Game.State());
            // The opened chest's cell shows a plain dot: its chest's mark went back to its pool.
            string cell = GameDef.Get.Player.transform.position.ToString();
            Assert.Equal(new[] {"Dot(Clone)" + cell}, Game.Board().Where(piece => piece.EndsWith(cell) && !piece.StartsWith("Floor")));
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void ADragOnTheMapPansTheCameraTheOtherWay()
        {
            Commands commands = Game.LevelZeroRun(Game.NewFolder(), 2);
            Transform camera = GameDef.Get.Camera.transform;
            Vector3 start = camera.position;
            commands.Run("drag 960 540 1160 440");
            Assert.True(camera.position.x < start.x, camera.position + " from " + start);
            Assert.True(camera.position.y > start.y, camera.position + " from " + start);
            Assert.Equal(start.z, camera.position.z);
            Assert.Contains($"Main Camera : Camera(position {camera.position})", Commands.Dump("GameDef/Player/MovingCamera"));
            Assert.Empty(Engine.Exceptions);
        }
    
        [Fact]
        public void AfterADeathTheBuildUpStartsTheNewLifeWithABoughtClassAndTheCarriedEquipmentBack()
        {
            // Class 2 bought (class 1 not). A death with a piece of equipment on: the option menu's Give up, then Go on
            // the death screen, which keeps the equipment as heritage and saves the run for a new life; the run starts
            // again (Init, Prepare, MainMenu) and goes to the build-up, whose first opening shows its lesson.
            Store.MarkBought(IAPManager.Role2ProductId);
            try
            {
                Commands commands = TakeTheFirstEquipment();
                Game.Run(commands, $"click {Chest}/GetAllButton/Button", "wait 8", "click UI/MainEventUI/Panel/ChooseContainer/Choose1", "wait 5");
                Game.GiveUp(commands);
                Assert.Equal("Main: DeadScreen", Game.State());
                Game.Run(commands, "click UI/DeadInfoUI/Panel/Bg/Go", "wait 5");
                Assert.Equal("Main: BuildUp", Game.State());
                const string build = Game.BuildUp;
                Game.Run(commands, "click UI/LearnUI/Cover/Panel/ChooseContainer/Choose0", "wait 1");

                // After a death the equipment slots are put away (all locked, so no known equipment can be picked into
                // them): the life to come starts with the class alone.
                Assert.Equal("", Commands.Dump(build + "/EquipChooseBg/EquipChoose"));
                Assert.Contains("选择要携带出发的装备。", Commands.Dump(build + "/EquipChooseBg/EquipText"));

                // Next skips class 1, not bought, for class 2 (the alchemist: 30 HP, attack 3); Go starts the new life
                // with it at level 0.
                Assert.Contains("流浪者", Commands.Dump(build + "/PlayerInfo"));
                Game.Run(commands, $"click {build}/PlayerFaceBg/NextButtonBg/Next", "wait 1");
                Assert.DoesNotContain("流浪者", Commands.Dump(build + "/PlayerInfo"));
                Game.Run(commands, $"click {build}/GoButtonBg/Go", "wait 8");
                Assert.Equal("Main: Idle", Game.State());
                Assert.Equal(0, GameDef.Get.Player.Level);
                var christina = GameManagerEntry.GetManager<ChristinaManager>();
                Assert.Equal((2, 30, 3), (christina.PlayerRole.ClassId, christina.PlayerRole.Save().CurrentHp, Attack()));

                // The heritage: the new life's first idle offers the equipment carried over.
                Assert.Contains("Item : Button, DragItem, Image(sprite \"Equip1004\")", Commands.Dump(Chest));
                Assert.Empty(Engine.Exceptions);
            }
            finally
            {
                Store.Reset();
            }
        }

        [Fact]
        public void AHeritageTakenButNotYetSavedIsOfferedAgainAfterQuitAndContinue()
        {
            Commands commands = TakeTheFirstEquipment();
            string folder = Application.persistentDataPath;
            Game.Run(commands, $"click {Chest}/GetAllButton/Button", "wait 8", "click UI/MainEventUI/Panel/ChooseContainer/Choose1", "wait 5");
            Game.GiveUp(commands);
            Game.Run(commands, "click UI/DeadInfoUI/Panel/Bg/Go", "wait 5", $"click {Game.BuildUp}/GoButtonBg/Go", "wait 8");
            Game.Run(commands, $"click {Chest}/ItemSlot0/Item", "wait 1", "click UI/ItemTip/ButtonGroup/Get/Button", "wait 2");
            Assert.Contains("Item : Image(sprite \"Equip1004\")", Commands.Dump("UI/EquipBar"));

            // Quit before the next throw saves what was taken: the heritage is still in the save, and offered again.
            commands = Game.Continue(folder);
            commands.Run("wait 1");
            Assert.Contains("Item : Button, DragItem, Image(sprite \"Equip1004\")", Commands.Dump(Chest));
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void AnItemsTipIsOneWindowBesideItsConfirmPanel()
        {
            Commands commands = Game.LevelZeroRun(Game.NewFolder(), 1);
            Game.Run(commands, "click UI/MovingUI/RightButtons/Go", "wait 5", $"click {Chest}/ItemSlot0/Item", "wait 1");
            string tip = Commands.Dump("UI/ItemTip");
            Assert.Single(tip.Split('\n'), line => line.Contains("ItemTipUIManager"));
            Assert.DoesNotContain("SelectUI", tip);
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void ADroppedItemsAnimationShowsInItsSlotAndCloses()
        {
            Commands commands = TakeTheFirstEquipment();
            Game.Run(commands, "click UI/EquipBar/ItemSlot0/Item", "wait 1", "click UI/ItemTip/ButtonGroup/Cancel/Button", "frames 1");
            Assert.Contains("DropAnim : Image(sprite \"Equip1004\")", Commands.Dump("UI/EquipBar/ItemSlot0"));
            Game.Run(commands, "wait 2");
            Assert.DoesNotContain("DropAnim", Commands.Dump("UI/EquipBar/ItemSlot0"));
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void TheHudsMarksShowTheirTipsWhilePressed()
        {
            Commands commands = Game.LevelZeroRun(Game.NewFolder(), 2);
            const string title = "UI/ToolTipBg/ToolTip/Title";
            commands.Run("longpress UI/MovingUI/RightButtons/Money");
            Assert.Equal(I2.Loc.ScriptLocalization.Data_MapInScript_MovingUITip.MovingTipCoinTitle, Game.Text(title));
            commands.Run("longpress UI/MovingUI/ProgressBar/BarImage");
            Assert.Equal(I2.Loc.ScriptLocalization.Data_MapInScript_MovingUITip.MovingTipProgressTitle, Game.Text(title));
            Assert.Equal("", Commands.Dump("UI/ToolTipBg"));
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void AStorysPictureShowsItsLetterWhilePressed()
        {
            Commands commands = Game.LevelZeroRun(Game.NewFolder(), 5);
            Game.Play(commands, () => Game.State() == "Main: CellEvent" && BoardManager.GetCurrentNode().nodeEvent.otherParams[0] == 5f);
            commands.Run("wait 1");
            const string picture = "UI/MainEventUI/Panel/BgText/Mask/ImageBg/Image";
            Assert.DoesNotContain("LetterBg", Commands.Dump("UI/MainEventUI"));
            var shown = new List<bool>();
            Engine.Find(picture).GetComponent<DigitalRubyShared.LongPressGestureRecognizerComponentScript>().GestureStateUpdated
                .AddListener(_ => shown.Add(Engine.Find("UI/MainEventUI/LetterBg").activeSelf));
            commands.Run("longpress " + picture);
            Assert.Equal(new[] {true, false}, shown);
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void AfterADeathTheClasssAbilityShowsItsDescriptionWhilePressedAndATapSwitchesItOnceTheSecondIsUnlocked()
        {
            // Levels 0 to 2 passed (GameDef's "pass this level") unlock the class's second ability; then a death.
            Commands commands = Game.LevelZeroRun(Game.NewFolder(), 2);
            for (int level = 0; level < 3; level++)
            {
                GameDef.Get.Pass();
                Game.Until(commands, () => Game.State() == "Main: BuildUpAfterLevel");
                Game.Run(commands, "click UI/LearnUI/Cover/Panel/ChooseContainer/Choose0", "wait 1", $"click {Game.BuildUp}/GoButtonBg/Go", "wait 8");
            }
            Game.GiveUp(commands);
            Game.Run(commands, "click UI/DeadInfoUI/Panel/Bg/Go", "wait 5");
            const string face = Game.BuildUp + "/PlayerFaceBg";
            GameObject description = Engine.Find(face + "/Description");
            var shown = new List<bool>();
            Engine.Find(face + "/ActiveAbility").GetComponent<DigitalRubyShared.LongPressGestureRecognizerComponentScript>().GestureStateUpdated
                .AddListener(_ => shown.Add(description.activeSelf));
            commands.Run($"longpress {face}/ActiveAbility");
            Assert.Equal(new[] {true, false}, shown);
            Assert.Equal("技能（已解锁）", Game.Text(face + "/Description/Title"));

            // A tap shows the class's second ability, and Go starts the new life with it.
            string first = Game.Text(face + "/Description/TextMeshPro Text");
            commands.Run($"tap {face}/ActiveAbility");
            Assert.NotEqual(first, Game.Text(face + "/Description/TextMeshPro Text"));
            Game.Run(commands, $"click {Game.BuildUp}/GoButtonBg/Go", "wait 8");
            int second = GameManagerEntry.GetManager<RensaNix.SyreTia.Data.DataManager>().ClassCache[0].ActiveAbilities[1].Id;
            Assert.Equal(second, (int) GameManagerEntry.GetManager<ChristinaManager>().Player.ActiveAbilities[0].Type);
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void ARoleSheetsPassiveSlotShowsItsGemsTipWhilePressed()
        {
            // A gem (seed 16: 1503) in passive slot 0: pressed, the slot lights and shows its tip until released.
            Commands commands = TakeTheFirstEquipment(16);
            const string sheet = "UI/TabUI/TabPanel/RoleInfoUI";
            const string passive = sheet + "/Tables/TablePassiveAbility/Row0/Slot/0Dropdown";
            Game.Run(commands, "click UI/MovingUI/RightButtons/RoleInfoButton", "wait 1");
            var shown = new List<bool>();
            Engine.Find(passive).GetComponent<DigitalRubyShared.LongPressGestureRecognizerComponentScript>().GestureStateUpdated
                .AddListener(_ => shown.Add(Game.Shown(passive + "/ToolTipBg")));
            commands.Run("longpress " + passive);
            Assert.Equal(new[] {true, false}, shown);
            Assert.True(Game.Shown(sheet + "/Bg3/ActiveAbilityInfo/light0"));
            Assert.Empty(Engine.Exceptions);
        }
    }
}
