// The "Main" scene's contents (see SceneTable.cs).
using System.Collections.Generic;
using TMPro;
using I2.Loc;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Audio;
using RensaNix.SyreTia.Data;
using NodeCanvas.StateMachines;
using RensaNix.SyreTia.GameFramework.Christina;
using RensaNix.SyreTia.Map;
using RensaNix.SyreTia.Map.Battle.Item;
using RensaNix.SyreTia.OptionMenu;
using RensaNix.SyreTia.OptionMenu.UI;
using RensaNix.SyreTia.Procedure.Main;
using RensaNix.SyreTia.UI;
using Stubs;
using DigitalRubyShared;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Player
{
    public static partial class SceneTable
    {
        /// <summary>The monsters the board can show (Data/EasyMonsterDataContainer and Data/EndlessMonsterDataContainer):
        /// the LandMarkPool holds a landmark Monster_&lt;id&gt; for each, as the designer kept it in step with the data.</summary>
        private static IEnumerable<int> MonsterIds()
        {
            var ids = new SortedSet<int>();
            foreach (string container in new[] {"Data/EasyMonsterDataContainer", "Data/EndlessMonsterDataContainer"})
            {
                var monsters = Resources.Load<RensaNix.SyreTia.Data.Monster.MonsterDataContainer>(container);
                monsters?.Contents.ForEach(monster => ids.Add(monster.Id));
            }
            return ids;
        }

        /// <summary>A run on the board: GameDef with the player, the procedure's state machine, the board's managers,
        /// the map's UI managers, the in-run option menu, and the pool roots that the code finds by name.</summary>
        private static void BuildMain()
        {
            Engine.Build("EventSystem", typeof(EventSystem));
            BuildMainPlayer();
            Add<FSMOwner>("MainProcedureManager").graph = Resources.Load<FSM>("Procedure/Main");
            Engine.Build("MainProcedureManager", typeof(MainProcedureManager));
            Engine.Build("DataManager", typeof(DataManager));
            // ChristinaManager.LoadArchive builds the role's abilities with the AbilityManager.
            Abilities();
            Engine.Build("ChristinaManager", typeof(ChristinaManager));
            Engine.Build("AudioManager", typeof(AudioManager));
            // The rewards are rolled on the map (the shop's blessing) as in battles: the shop takes the manager at its start.
            Engine.Build("RewardManager", typeof(RewardManager));
            BuildBoard();
            // The timed effects' icons, by RoleEventEnum less 100 (attack, -, crit, armor): art, blank here.
            var events = Add<EventManager>("EventManager");
            events.ContinueEventsSpritesPos = new List<Sprite> {new Sprite {name = "AttackUp"}, null, new Sprite {name = "CritUp"}, new Sprite {name = "ArmorUp"}};
            events.ContinueEventsSpritesNeg = new List<Sprite> {new Sprite {name = "AttackDown"}, null, new Sprite {name = "CritDown"}, new Sprite {name = "ArmorDown"}};
            Engine.Build("ControlDayTime", typeof(ControlDayTime));
            Engine.Build("ControlUI3DCamera", typeof(ControlUI3DCamera), typeof(Colorful.HueSaturationValue), typeof(Colorful.BrightnessContrastGamma));
            Engine.Build("SteamUtils", typeof(SteamUtils));

            // The map's UI is drawn by the fixed UI camera (Screen Space - Camera): tips are placed from its view.
            Camera uiCamera = Engine.Find("GameDef/Player/MovingCamera/UI_3d_fix_Camera").GetComponent<Camera>();
            Add<Canvas>("UI").worldCamera = uiCamera;
            BuildMovingUI();
            BuildMapWindows();
            BuildItemUI();

            Engine.Build("OptionMenu", typeof(OptionMenuManager));
            var optionForms = new List<OptionMenuUIForm> {Add<UIFormOptionMenu>("OptionMenu/Canvas/OptionMenu"), Add<UIFormOptionSettings>("OptionMenu/Canvas/Settings")};
            Engine.SetField(Add<OptionMenuUIFormManager>("OptionMenu/Canvas"), "_uiForms", optionForms);
            // The game speed slider runs in tenths over 1x, as the main menu's does (value 0..10 is speed 1..2).
            Add<UnityEngine.UI.Slider>("OptionMenu/Canvas/Settings/GameSpeedSlider").maxValue = 10f;

            // Pool roots found by name; the pool itself is the root's first child.
            foreach (string pool in new[] {"FlySpritePool/FlySprite", "SimpleImagePool/SimpleImage", "ShowItemTipPool/ShowItemTip",
                         "ContinueEventImage/ContinueEvent", "UI/FadeInOutTipsPool/FadeInOutTip"})
            {
                Engine.Build(pool, typeof(SimpleObjectPool));
            }
            // The HUD's wave icons (EventManager.ContinueSprite's copies) show their timed event's effect while pressed.
            GameObject wave = Engine.Build("ContinueEventImage/ContinueEvent/WaveIcon", typeof(EventContinueTip), typeof(LongPressGestureRecognizerComponentScript));
            wave.SetActive(false);
            Add<SimpleObjectPool>("ContinueEventImage/ContinueEvent").prefab = wave;
            SelectUIPool("SelectUIPool/SelectUI");
            SelectUIPool("SelectUIPoolYes/SelectUIYes");
            // The death screen's icons of the equipment unlocked in the life: the image (the copy's first child) shows
            // the piece's tip while pressed.
            Engine.Build("SimpleImagePool/SimpleImage/EquipIcon/Image", typeof(UnityEngine.UI.Image), typeof(DeadInfoTip), typeof(LongPressGestureRecognizerComponentScript));
            GameObject icon = Engine.Find("SimpleImagePool/SimpleImage/EquipIcon");
            icon.SetActive(false);
            Add<SimpleObjectPool>("SimpleImagePool/SimpleImage").prefab = icon;
        }

        /// <summary>The pool of the prompts shown at a fork of the board ("take this road?"), with its prefab: Yes and
        /// No play the panel's clip, whose end closes the prompt and sends the choice.</summary>
        private static void SelectUIPool(string path)
        {
            var pool = Add<SimpleObjectPool>(path);
            GameObject prefab = Engine.Build(path + "/Prompt", typeof(SelectUIPrefab));
            Engine.Build(path + "/Prompt/SelectPanel", typeof(Animator), typeof(DiceAnim), typeof(ClipEvents)).GetComponent<ClipEvents>()
                .On("lu_select_yes", 1f, nameof(DiceAnim.CloseSelectUIPrefab)).On("lu_select_no", 1f, nameof(DiceAnim.CloseSelectUIPrefab));
            Add<TextMeshProUGUI>(path + "/Prompt/SelectPanel/Info/Info");
            Button(path + "/Prompt/SelectPanel/Yes/Yes");
            Button(path + "/Prompt/SelectPanel/No/No");
            Add<ParticleSystem>(path + "/Prompt/SelectPanel/light2/light3");
            prefab.SetActive(false);
            pool.prefab = prefab;
        }

        /// <summary>GameDef, its player (token, HUD marks, dice and exclamation animations) and the map's cameras,
        /// which follow the player's MovingCamera.</summary>
        private static void BuildMainPlayer()
        {
            var gameDef = Add<GameDef>("GameDef");
            gameDef.MaterialFollow = new Material {name = "CloudFollow"};
            Engine.Build("GameDef", typeof(Mission), typeof(Curse));
            SetMissions(gameDef.GetComponent<Mission>());
            SetCurses(gameDef.GetComponent<Curse>());
            Engine.Build("GameDef/Player", typeof(RensaNix.SyreTia.Map.Player), typeof(PlayerUI)).tag = "Player";
            Engine.Build("GameDef/Player/PlayerMesh", typeof(UnityEngine.Rendering.SortingGroup));
            // The class's model is made here (ClassData.Model); its controller's death clip ends with DiceAnim's event.
            Engine.Build("GameDef/Player/PlayerMesh/PlayerContainer", typeof(ModelClips));
            Engine.Build("GameDef/Player/PlayerMesh/hero_light", typeof(Renderer));
            // The marks of a change of HP and of hunger, each closed by its clip's end.
            Engine.Build("GameDef/Player/PlayerMesh/hero_buff_hp", typeof(Animator), typeof(DiceAnim), typeof(ClipEvents)).GetComponent<ClipEvents>()
                .On("Hp_up", 1f, nameof(DiceAnim.CloseHpUpDown)).On("Hp_down", 1f, nameof(DiceAnim.CloseHpUpDown));
            Engine.Build("GameDef/Player/PlayerMesh/hero_buff_sv", typeof(Animator), typeof(DiceAnim), typeof(ClipEvents)).GetComponent<ClipEvents>()
                .On("Sv_up", 1f, nameof(DiceAnim.CloseSvUpDown)).On("Sv_down", 1f, nameof(DiceAnim.CloseSvUpDown));
            // The dice shown over the token after a throw, and the exclamation mark on event cells; their clips end
            // with DiceAnim's events.
            Engine.Build("GameDef/Player/SortingGroup/map_dice_A", typeof(Animator), typeof(DiceAnim), typeof(ClipEvents))
                .GetComponent<ClipEvents>().On("", 0.5f, nameof(DiceAnim.StartHighLight)).On("", 1f, nameof(DiceAnim.CloseDiceAnim));
            Add<TextMeshProUGUI>("GameDef/Player/SortingGroup/map_dice_A/Number/Text");
            Engine.Build("GameDef/Player/SortingGroup/Event_gantan/gantan", typeof(Animator), typeof(DiceAnim), typeof(ClipEvents))
                .GetComponent<ClipEvents>().On("", 1f, nameof(DiceAnim.CloseExclamMark));

            var movingCamera = Add<MovingCamera>("GameDef/Player/MovingCamera");
            movingCamera.MultiByHand = 0.02f;
            Engine.Build("GameDef/Player/MovingCamera/Main Camera", typeof(Camera), typeof(Animator)).tag = "MainCamera";
            Add<Camera>("GameDef/Player/MovingCamera/UI_3d_Camera");
            Add<Camera>("GameDef/Player/MovingCamera/UI_3d_fix_Camera");
            Engine.Build("GameDef/Player/MovingCamera/CM vcam1");
        }

        /// <summary>The side missions: the list index is the mission's id (Mission.CurrentMission indexes by it), and
        /// the id picks its text. Awards: coins, then item ids of ScripableObject/Item/ItemList.</summary>
        private static void SetMissions(Mission mission)
        {
            MissionSingle Single(int id, MissionType type, int[] parameters, int[] awards, int count = 3)
            {
                return new MissionSingle {Id = id, Type = type, Params = parameters, Awards = awards, CanGetAwardNum = count};
            }
            mission.Missions = new List<MissionSingle>
            {
                Single(0, MissionType.KillMonsters, new int[0], new[] {20}),
                Single(1, MissionType.ThrowDice, new[] {6}, new[] {10, 0}),
                Single(2, MissionType.DropEquips, new int[0], new[] {15}, 1),
                Single(3, MissionType.UseProps, new[] {0}, new[] {10, 1}, 2),
                Single(4, MissionType.UseProps, new[] {1}, new[] {10, 0}, 2),
                Single(5, MissionType.UseProps, new[] {26}, new[] {10}, 1),
                Single(6, MissionType.UseProps, new[] {1001}, new[] {20}, 1),
                Single(7, MissionType.MeetEvt, new[] {0}, new[] {15}, 1),
                Single(8, MissionType.MeetEvt, new[] {1}, new[] {15, 0}, 2),
                Single(9, MissionType.MeetEvt, new[] {2}, new[] {30}, 1),
                Single(10, MissionType.GetProps, new[] {1}, new[] {10, 1}),
                Single(11, MissionType.ConsumeProperty, new[] {0}, new[] {10, 0}, 20),
                Single(12, MissionType.ConsumeProperty, new[] {1}, new[] {5, 1}, 30),
                Single(13, MissionType.ConsumeProperty, new[] {2}, new[] {10, 0}, 20),
            };
        }

        /// <summary>The curses of hard and endless modes, by id (CurseSingle.ToString's cases), and which ids each
        /// hard level and endless round offers. The last param is the amount that stacking multiplies.</summary>
        private static void SetCurses(Curse curse)
        {
            CurseSingle Single(int id, CurseType type, bool multi, params int[] parameters)
            {
                return new CurseSingle {Id = id, Type = type, IsMulti = multi, Params = parameters};
            }
            curse.Curses = new List<CurseSingle>
            {
                Single(0, CurseType.MonsterStimulant, true, 1),
                Single(1, CurseType.CantThrowDice, false, 1),
                Single(2, CurseType.RecoverDiscount, true, 20),
                Single(3, CurseType.RecoverDiscount, true, 20),
                Single(4, CurseType.CantDropItem, false, (int) DropType.Item, 10),
                Single(5, CurseType.CantDropItem, false, (int) DropType.Equip, 10),
                Single(6, CurseType.CantOpenShop, false),
                Single(7, CurseType.ConsumeMoneyAfterGo, true, (int) DropType.Money, 1),
                Single(8, CurseType.CantGetMoreCoin, false, 50),
                Single(9, CurseType.ConsumeMoreStarveAfterGo, true, -1),
                Single(10, CurseType.CantUseItem, false),
                Single(11, CurseType.CantBuildUp, false),
                Single(12, CurseType.CantSoldItem, false),
                Single(13, CurseType.CantUseItem, false, 0),
                Single(14, CurseType.MoreNegativeEvt, true, 2),
                Single(15, CurseType.MoreExpensiveItem, true, 20),
                Single(16, CurseType.ConsumeHpWhenConsumeStarve, false),
                Single(17, CurseType.CantDropItem, false),
            };
            AnArray Ids(params int[] ids) => new AnArray {CursesIds = new List<int>(ids)};
            curse.HardRestrict = new List<AnArray> {Ids(0, 2, 3, 7, 9), Ids(0, 2, 3, 6, 7, 9, 12, 15), Ids(0, 1, 2, 3, 4, 6, 7, 9, 12, 14, 15, 16)};
            curse.EndlessRestrict = new List<AnArray> {Ids(0, 2, 3, 7, 9, 14, 15), Ids(0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17)};
        }

        /// <summary>A pool of the board's pieces. Its prefab is an asset, not a child of the pool (the board empties its
        /// pools' children when a new life builds it again): a prefab whose looks are not here.</summary>
        private static GameObject BoardPool(string path)
        {
            var pool = Add<SimpleObjectPool>(path);
            GameObject blank = pool.prefab;
            pool.prefab = Resources.Load<GameObject>("Prefabs/Board/" + path.Substring(path.LastIndexOf('/') + 1));
            if (blank != null)
            {
                Object.Destroy(blank);
            }
            return pool.prefab;
        }

        /// <summary>The board: its level textures, and the pools it builds the map from (floor tiles, trees,
        /// landmarks, backgrounds, clouds, scenery), each a child with a SimpleObjectPool.</summary>
        private static void BuildBoard()
        {
            var board = Engine.Build("BoardManager", typeof(BoardManager), typeof(TreeNodePool)).GetComponent<BoardManager>();
            Texture[] Textures(string name, int count)
            {
                var textures = new Texture[count];
                for (int i = 0; i < count; i++)
                {
                    textures[i] = new Texture2D(1, 1) {name = name + i};
                }
                return textures;
            }
            board.Texture2dGroups = new List<TextureGroup>
            {
                new TextureGroup {Texture2DList = Textures("floor_soil_", 3), Texture2DBrickList = Textures("floor_brick_", 2), Texture2DRandom = Textures("floor_random_", 2)},
            };
            board.BgImages = new List<Texture>(Textures("map_bg_", 2));
            board.FloorTexture = new Texture2D(1, 1) {name = "floor_noise"};
            board.BackGroundSize = 10;

            Engine.Build("GameObjectPool");
            foreach (string floor in new[] {"FloorBrickNew", "FloorSoilNew", "FloorRNew"})
            {
                // A floor holds Floor and a second child before the landmark InitSprite puts under it: the code
                // takes a floor's landmark as its child 2 (TreeNode.CleanLandMark, BoardManager.SetLandMarkMaterial).
                Transform piece = BoardPool("FloorPool/" + floor).transform;
                piece.Find("Floor");
                piece.GetChild(1);
            }
            foreach (string tree in new[] {"shu2_49", "shu2_50", "shu2_51", "shu1_01"})
            {
                BoardPool("TreePool/" + tree);
            }
            var landMarks = new List<string> {"Dot", "Treasure", "TreasureGold", "Gain", "Gain_1", "Shop", "Curse", "Curse_1"};
            foreach (int id in MonsterIds())
            {
                landMarks.Add("Monster_" + id);
            }
            foreach (string landMark in landMarks)
            {
                BoardPool("LandMarkPool/" + landMark);
            }
            BoardPool("BackGroundPool/BackGround");
            BoardPool("CloudPool/Cloud");
            // Scenery put beside a fork's cell (SwitchInfo putIndex): each here is one piece at the road's side, so
            // it needs no counts in the level's PutsNumList.
            BoardPool("PutsPool/Fence/fence");
            BoardPool("PutsPool/Rocks/rock");
        }

        /// <summary>The map's HUD: bars, money, the right-hand buttons (Go, GoBattle, menu, role info), the progress
        /// bar and the mission panel.</summary>
        private static void BuildMovingUI()
        {
            var moving = Add<MovingUIManager>("UI/MovingUI");
            moving.WidthWithMaxRound = new[] {400f, 120f};
            moving.MoveToPoints = new[] {-200f, 100f};
            moving.BossPoints = new[] {200f, 100f};
            moving.EndTime = 1f;
            for (int i = 0; i < 3; i++)
            {
                Add<TextMeshProUGUI>($"UI/MovingUI/PropertyForever/Detail/Name{i}");
                Add<TextMeshProUGUI>($"UI/MovingUI/PropertyForever/Detail/Value{i}");
            }
            foreach (string bar in new[] {"Canvas/HpBar", "Canvas/StarveBar", "Time"})
            {
                Add<Renderer>("UI/MovingUI/TimeHpStarve/Bars/" + bar);
            }
            foreach (string button in new[] {"Go", "GoBattle", "MenuButton", "RoleInfoButton", "EndlessButton", "PassInfoButton"})
            {
                Button("UI/MovingUI/RightButtons/" + button);
            }
            Engine.Build("UI/MovingUI/RightButtons/RoleInfoButton", typeof(Animator));
            Button("UI/MovingUI/Mission/GetRewardButton");
            Button("UI/MovingUI/Mission/RefreshButton");
            // The HUD's marks that show a tip while pressed, each told by its name.
            foreach (string mark in new[] {"RightButtons/Curses", "RightButtons/Money", "RightButtons/Rewards", "ProgressBar/BarImage"})
            {
                Engine.Build("UI/MovingUI/" + mark, typeof(MovingUITip), typeof(LongPressGestureRecognizerComponentScript));
            }
        }

        /// <summary>The map's windows: shop, build-up, story events, dialog, lessons, loading, death, faith, pass,
        /// rewards, curses and the role/collection tabs.</summary>
        private static void BuildMapWindows()
        {
            Add<ShopUIManager>("UI/ShopUI");
            // The shop's panel plays Close, whose end hides the window (DiceAnim.CloseMainEvent closes either
            // window); each goods slot is a button showing the goods' image, with its price beside it. A greyed slot (and
            // the blessing's button) says why while pressed: ShopUITip reads the slot's digit and its grid from the names.
            Engine.Build("UI/ShopUI/Panel", typeof(Animator), typeof(DiceAnim), typeof(ClipEvents)).GetComponent<ClipEvents>()
                .Triggers("Close").On("Close", 1f, nameof(DiceAnim.CloseMainEvent));
            void Goods(string slot)
            {
                Button(slot + "/Item");
                Engine.Build(slot + "/Item", typeof(UnityEngine.UI.Image), typeof(ShopUITip), typeof(LongPressGestureRecognizerComponentScript));
                Add<TextMeshProUGUI>(slot + "/Coin/TextMeshPro Text");
            }
            // Ten pieces of equipment, as the shop rolls them (passive ones first), four props and two runes.
            for (int i = 0; i < 10; i++)
            {
                Goods($"UI/ShopUI/Panel/EquipContainer/Bg/EquipGridContainer/ItemSlot{i}");
            }
            for (int i = 0; i < 4; i++)
            {
                Goods($"UI/ShopUI/Panel/PropContainer/Bg/PropGridContainer/ItemSlot{i}");
            }
            for (int i = 0; i < 2; i++)
            {
                Goods($"UI/ShopUI/Panel/RuneContainer/Bg/RuneGridContainer/ItemSlot{i}");
            }
            Button("UI/ShopUI/Panel/RewardContainer/Bg/Button");
            Engine.Build("UI/ShopUI/Panel/RewardContainer/Bg/Button", typeof(ShopUITip), typeof(LongPressGestureRecognizerComponentScript));
            Button("UI/ShopUI/Panel/LeaveButton/Button");

            // The build-up has its own canvas, on the same UI camera.
            Engine.Build("UI/BuildUpUI", typeof(BuildUpUIManager), typeof(Canvas)).GetComponent<Canvas>().worldCamera =
                Engine.Find("UI").GetComponent<Canvas>().worldCamera;
            for (int i = 0; i < 6; i++)
            {
                Button($"UI/BuildUpUI/Bg/EquipChooseBg/EquipChoose/Choose{i}");
            }
            // Go plays its button's clip, whose end saves the build and closes the window.
            Engine.Build("UI/BuildUpUI/Bg/GoButtonBg", typeof(Animator), typeof(DiceAnim), typeof(ClipEvents)).GetComponent<ClipEvents>()
                .On("jilei_go", 1f, nameof(DiceAnim.CloseBuildUpUI));
            // The class switch plays huanjuese on the class's face, whose event shows the class picked.
            Engine.Build("UI/BuildUpUI/Bg/PlayerFaceBg", typeof(Animator), typeof(DiceAnim), typeof(ClipEvents)).GetComponent<ClipEvents>()
                .On("huanjuese", 0.5f, nameof(DiceAnim.ChangePlayer));
            // The class's ability, shown after a death: a tap switches it once the second is unlocked, a long press
            // shows its description (the ability's text, then the title the tip writes: child 1).
            Add<TextMeshProUGUI>("UI/BuildUpUI/Bg/PlayerFaceBg/Description/TextMeshPro Text");
            Add<TextMeshProUGUI>("UI/BuildUpUI/Bg/PlayerFaceBg/Description/Title");
            Engine.Build("UI/BuildUpUI/Bg/PlayerFaceBg/ActiveAbility", typeof(Animator), typeof(BuildUpTip),
                typeof(TapGestureRecognizerComponentScript), typeof(LongPressGestureRecognizerComponentScript));
            // The buttons, each in an animated background holding a Light that the manager puts out: a click lights its
            // own. The filters' tips light theirs and show what each filter keeps while pressed; the others' backgrounds
            // light theirs.
            foreach (string filter in new[] {"SimpleOrLegend/SimpleButtonBg/Simple", "SimpleOrLegend/LegendButtonBg/Legend",
                         "AllOrUnlock/AllButtonBg/All", "AllOrUnlock/UnlockButtonBg/Unlock", "GemOrEquip/GemButtonBg/Gem", "GemOrEquip/EquipButtonBg/Equip"})
            {
                Button("UI/BuildUpUI/Bg/" + filter);
                Engine.Build("UI/BuildUpUI/Bg/" + filter, typeof(BuildShowCellsTips), typeof(LongPressGestureRecognizerComponentScript));
                Add<Animator>("UI/BuildUpUI/Bg/" + filter.Substring(0, filter.LastIndexOf('/')));
            }
            foreach (string button in new[] {"PlayerFaceBg/NextButtonBg/Next", "PlayerFaceBg/PrevButtonBg/Prev",
                         "NextOrPrev/PrevButtonBg/Prev", "NextOrPrev/NextButtonBg/Next", "GoButtonBg/Go"})
            {
                Button("UI/BuildUpUI/Bg/" + button);
                Engine.Build("UI/BuildUpUI/Bg/" + button.Substring(0, button.LastIndexOf('/')), typeof(Animator), typeof(BuildUpNormalTip));
            }
            // A page of known equipment: BuildUpUIManager.CellCount cells, named as the manager parses them (a
            // six-letter name and the cell's index).
            for (int i = 0; i < 12; i++)
            {
                Button($"UI/BuildUpUI/Bg/EquipShowBg/EquipShow/Button{i}");
            }

            // The story's picture shows the letter while pressed; the letter starts hidden.
            var mainEvent = Add<MainEventUIManager>("UI/MainEventUI");
            OnGesture<LongPressGestureRecognizerComponentScript>("UI/MainEventUI/Panel/BgText/Mask/ImageBg/Image", mainEvent.ToggleLetter);
            Engine.Build("UI/MainEventUI/LetterBg").SetActive(false);
            // The event's panel plays Close, whose end hides the window and goes on with the choice.
            Engine.Build("UI/MainEventUI/Panel", typeof(Animator), typeof(DiceAnim), typeof(ClipEvents)).GetComponent<ClipEvents>()
                .Triggers("Close").On("Close", 1f, nameof(DiceAnim.CloseMainEvent));
            for (int i = 0; i < 3; i++)
            {
                // Each choice greys out through its own image's material ("_desaturate").
                Button($"UI/MainEventUI/Panel/ChooseContainer/Choose{i}");
                Add<UnityEngine.UI.Image>($"UI/MainEventUI/Panel/ChooseContainer/Choose{i}").material = new Material {name = "ButtonDesaturate"};
            }
            Engine.Build("UI/DialogUI", typeof(DialogUIManager), typeof(Animator), typeof(ClipEvents))
                .GetComponent<ClipEvents>().Triggers("Close").On("Close", 1f, nameof(DialogUIManager.SetWindowNative));
            var learn = Add<LearnUIManager>("UI/LearnUI");
            learn._imageList = new List<Sprite> {new Sprite {name = "learn_0"}, new Sprite {name = "learn_1"}};
            for (int i = 0; i < 2; i++)
            {
                Button($"UI/LearnUI/Cover/Panel/ChooseContainer/Choose{i}");
            }
            Add<LoadingUIManager>("UI/LoadingUI");
            Add<FadeInOutUIManager>("UI/FadeInOutUI");
            Add<DeadInfoUIManager>("UI/DeadInfoUI");
            Add<FaithUIManager>("UI/FaithUI");
            // Each faith ability: its button lights its Light while pointed at, and its icon (the grandchild whose
            // grandparent's name ends in the index) shows the ability's tip while pressed.
            for (int i = 0; i < 4; i++)
            {
                Button($"UI/FaithUI/Panel/Bg2/Ab{i}/B{i}");
                Add<FaithLight>($"UI/FaithUI/Panel/Bg2/Ab{i}/B{i}");
                Engine.Build($"UI/FaithUI/Panel/Bg2/Ab{i}/Bg{i}/AbIcon", typeof(FaithTip), typeof(LongPressGestureRecognizerComponentScript));
            }
            // The map's pass history button opens and closes the pass records.
            var passInfo = Add<PassInfoUIManager>("UI/PassInfoUI");
            OnClick("UI/MovingUI/RightButtons/PassInfoButton", passInfo.TogglePassInfoUI);
            // A row of the pass records (a prefab, kept under a hidden holder): its texts are found by name, and its
            // equipment icons, as many as the equipment bar holds, show the piece's tip while pressed.
            for (int i = 0; i < 6; i++)
            {
                Engine.Build($"UI/PassInfoUI/Prefabs/Item/BgContent/Equip/{i}", typeof(UnityEngine.UI.Image), typeof(PassInfoUITip), typeof(LongPressGestureRecognizerComponentScript));
            }
            passInfo.Item = Engine.Find("UI/PassInfoUI/Prefabs/Item");
            Engine.Find("UI/PassInfoUI/Prefabs").SetActive(false);
            Engine.Build("UI/RewardMapUI", typeof(RewardMapUIManager), typeof(UIRewardPage));
            Add<RewardMapUIManager>("UI/RewardMapUI").Reward = Add<UIRewardPage>("UI/RewardMapUI");
            for (int i = 0; i < 3; i++)
            {
                var item = Engine.Build($"UI/RewardMapUI/Items/Reward{i}", typeof(UIRewardItem), typeof(Animator)).GetComponent<UIRewardItem>();
                item.Index = i;
                Add<TextMeshProUGUI>($"UI/RewardMapUI/Items/Reward{i}/Description");
                // Each reward is taken with a tap, as on the battle's page.
                OnTapOf(item.gameObject, item.OnTap);
            }
            Add<CurseSelectUI>("UI/CurseSelectUI");
            for (int i = 0; i < 3; i++)
            {
                Button($"UI/CurseSelectUI/Bg/Panel/Curse{i}");
            }
            var tabs = Add<TabUIManager>("UI/TabUI");
            var roleInfo = Add<RoleInfoUIManager>("UI/TabUI/TabPanel/RoleInfoUI");
            var stories = Add<StoryCollectUIManager>("UI/TabUI/TabPanel/StoryCollect");
            var achievements = Add<AchieveCollectUIManager>("UI/TabUI/TabPanel/Achievement");
            // The stories page: the count above, a button per group of stories (its caption's term ends in
            // "Group" and the group's number, Utils.MainNameIdToRange), and the stories' text.
            Add<TextMeshProUGUI>("UI/TabUI/TabPanel/StoryCollect/Panel/Count/Tip/Text");
            for (int group = 0; group <= 6; group++)
            {
                Add<Localize>($"UI/TabUI/TabPanel/StoryCollect/Panel/Scroll View/Viewport/Content/Group{group}/Text").mTerm = "UI/Map/StoryCollect/Group" + group;
                Button($"UI/TabUI/TabPanel/StoryCollect/Panel/Scroll View/Viewport/Content/Group{group}");
            }
            Add<TextMeshProUGUI>("UI/TabUI/TabPanel/StoryCollect/Content/Mask/Text");
            // The HUD's role button opens and closes the tabs; each tab's toggle (one group: turning one on
            // turns the others off) shows its page.
            SceneWiring.AddPersistentListener(Engine.Find("UI/MovingUI/RightButtons/RoleInfoButton").GetComponent<UnityEngine.UI.Button>().onClick, tabs.ToggleTabUI);
            var toggles = new List<UnityEngine.UI.Toggle>();
            foreach (string tab in new[] {"TabOne", "TabTwo", "TabThree"})
            {
                toggles.Add(Add<UnityEngine.UI.Toggle>("UI/TabUI/TabPanel/TabContainer/" + tab));
            }
            toggles[0].isOn = true;
            void Page(int index, UnityEngine.Events.UnityAction open, UnityEngine.Events.UnityAction close)
            {
                SceneWiring.AddPersistentListener<bool>(toggles[index].onValueChanged, on =>
                {
                    if (!on)
                    {
                        close();
                        return;
                    }
                    for (int other = 0; other < toggles.Count; other++)
                    {
                        if (other != index)
                        {
                            toggles[other].isOn = false;
                        }
                    }
                    open();
                });
            }
            Page(0, roleInfo.OpenRoleUI, roleInfo.CloseRoleUI);
            Page(1, stories.SetWindowActive, stories.SetWindowNative);
            Page(2, achievements.SetWindowActive, achievements.SetWindowNative);
            // The role sheet's tables, each a header row then a row per card (dice) or passive slot; a dropdown's
            // name starts with its slot's digit, and shows its pick's image in its CaptionImage. Pointed at, a
            // dropdown lights its row and shows its slot's tip (an EventTrigger's PointerEnter entry); a passive
            // slot's tip shows while pressed too.
            const string role = "UI/TabUI/TabPanel/RoleInfoUI/Tables/";
            void Slot(string path, UnityEngine.Events.UnityAction enter)
            {
                Add<UnityEngine.UI.Dropdown>(path).captionImage = Add<UnityEngine.UI.Image>(path + "/CaptionImage");
                var entry = new EventTrigger.Entry {eventID = EventTriggerType.PointerEnter};
                SceneWiring.AddPersistentListener<BaseEventData>(entry.callback, _ => enter());
                Add<EventTrigger>(path).triggers.Add(entry);
            }
            foreach (string table in new[] {"TableAbility", "TablePassiveAbility", "TablePointRange", "TableNum"})
            {
                if (table != "TablePassiveAbility")
                {
                    Add<TextMeshProUGUI>(role + table + "/Header");
                }
            }
            for (int i = 0; i < 3; i++)
            {
                string dice = $"{role}TableAbility/Row{i}/{i}Dropdown";
                Add<UnityEngine.UI.Dropdown>(dice);
                Slot(dice, Add<RoleInfoUITip>(dice).OnPointerEnter);
                Add<UnityEngine.UI.Image>($"{role}TablePassiveAbility/Row{i}/Slot/Icon");
                string passive = $"{role}TablePassiveAbility/Row{i}/Slot/{i}Dropdown";
                Engine.Build(passive, typeof(UnityEngine.UI.Dropdown), typeof(LongPressGestureRecognizerComponentScript));
                Slot(passive, Add<RoleInfoUITipP>(passive).OnPointerEnter);
                Add<TextMeshProUGUI>($"{role}TablePointRange/Row{i}/Text");
                Add<TextMeshProUGUI>($"{role}TableNum/Row{i}/Text");
            }
        }

        /// <summary>The item windows: the treasure chest (its panel sits in the chest's model, under the animated
        /// window), the pack and the battle pack, the equipment bar, the item tip with its confirm panel.</summary>
        private static void BuildItemUI()
        {
            Engine.Build("UI/TreasureUI", typeof(Animator), typeof(DiceAnim), typeof(ClipEvents))
                .GetComponent<ClipEvents>().Triggers("Play", "Close").On("Close", 1f, nameof(DiceAnim.CloseShowItem));
            Add<Renderer>("UI/TreasureUI/baoxiang/baoxiang_0");
            Add<ShowItemUIManager>("UI/TreasureUI/baoxiang/baoxiang_0/ShowItemPanel");

            Add<PackListUIManager>("UI/PackUI/Pack/PackListUI");
            for (int i = 0; i < 12; i++)
            {
                DropAnim($"UI/PackUI/Pack/PackListUI/PackList/ItemSlot{i}");
            }
            for (int i = 0; i < 2; i++)
            {
                DropAnim($"UI/PackUI/PackForBattle/ItemSlot{i}");
            }
            Add<EquipBarUIManager>("UI/EquipBar");
            for (int i = 0; i < 6; i++)
            {
                DropAnim($"UI/EquipBar/ItemSlot{i}");
            }

            // The tip and its confirm panel are siblings, each finding the other by name; the tip's SelectUI is the panel.
            GameObject select = Engine.Build("UI/SelectPanel", typeof(SelectUIManager), typeof(Animator), typeof(DiceAnim), typeof(ClipEvents));
            select.GetComponent<ClipEvents>().Triggers("Yes", "No").On("Yes", 1f, nameof(DiceAnim.CloseSelectUI)).On("No", 1f, nameof(DiceAnim.CloseSelectUI));
            Add<ItemTipUIManager>("UI/ItemTip").SelectUI = select.GetComponent<SelectUIManager>();
        }

        /// <summary>A slot of the pack or the equipment bar, with its drop animation: hidden until an item is dropped
        /// from the slot, and hidden again by its clip's end.</summary>
        private static void DropAnim(string slot)
        {
            Engine.Build(slot + "/DropAnim", typeof(UnityEngine.UI.Image), typeof(Animator), typeof(DiceAnim), typeof(ClipEvents))
                .GetComponent<ClipEvents>().On("", 1f, nameof(DiceAnim.CloseDropAnim)).gameObject.SetActive(false);
        }

        /// <summary>The player's class model, put in this container when a run loads (ClassData.Model, a prefab whose
        /// looks are not here), with its controller's clips: Dead ends with DiceAnim.PlayerDead, which GameOver waits for.</summary>
        private sealed class ModelClips : MonoBehaviour
        {
            private void Update()
            {
                foreach (Transform model in transform)
                {
                    if (model.GetComponents<ClipEvents>().Length == 0)
                    {
                        model.gameObject.AddComponent<DiceAnim>();
                        model.gameObject.AddComponent<ClipEvents>().Triggers("Dead", "Rebirth", "Move", "ActionEnd")
                            .On("Dead", 1f, nameof(DiceAnim.PlayerDead));
                    }
                }
            }
        }

        /// <summary>Stands in for the object's animator controller and its clips' events, which are not here (the
        /// stand-in's states have no clips: each lasts Animator.PlaceholderStateLength). A trigger leads to the state
        /// of its name. An event fires once each time its state is played (on any layer), when the state has run
        /// that fraction of its length, and calls the method of that name on the object's components, as Unity's
        /// events do (or shows a child, as a clip's active curve does); a state may go on to another at its end, as an
        /// exit transition does. The state "" is the clip the object plays by itself whenever it is shown. Kept in
        /// serialized fields, so copies of a prefab keep it.</summary>
        private sealed class ClipEvents : MonoBehaviour
        {
            private const int Layers = 2;

            /// <summary>"state|time|method".</summary>
            public List<string> Events = new List<string>();
            /// <summary>"state|next".</summary>
            public List<string> Exits = new List<string>();
            public List<string> TriggerStates = new List<string>();

            private readonly HashSet<int> _fired = new HashSet<int>();
            private readonly string[] _states = new string[Layers];
            private readonly float[] _times = new float[Layers];
            private float _shownAt;

            /// <summary>Events of a state, each at a fraction of its length.</summary>
            public ClipEvents On(string state, float time, params string[] methods)
            {
                foreach (string method in methods)
                {
                    Events.Add(string.Join("|", state ?? "", time.ToString(System.Globalization.CultureInfo.InvariantCulture), method));
                }
                return this;
            }

            /// <summary>The state's clip shows a child of the object (its active curve) when it has run that far.</summary>
            public ClipEvents Shows(string state, float time, string child)
            {
                return On(state, time, "Show " + child);
            }

            /// <summary>At its end the state goes on to the next one.</summary>
            public ClipEvents Then(string state, string next)
            {
                Exits.Add(state + "|" + next);
                return this;
            }

            /// <summary>Triggers of the controller, each leading to the state of its name.</summary>
            public ClipEvents Triggers(params string[] states)
            {
                TriggerStates.AddRange(states);
                Awake();
                return this;
            }

            private void Awake()
            {
                // The stand-in's Animator takes a trigger to a state it has played: each is played once, and the
                // object starts in its entry state.
                var animator = GetComponent<Animator>();
                foreach (string state in TriggerStates)
                {
                    animator.Play(state, 0, 0f);
                }
                animator.Play(null, 0, 0f);
            }

            /// <summary>Shown again, the controller starts over from its entry state, as Unity's does.</summary>
            private void OnEnable()
            {
                _shownAt = Time.time;
                _fired.Clear();
                var animator = GetComponent<Animator>();
                for (int layer = 0; layer < Layers; layer++)
                {
                    _states[layer] = null;
                    animator.Play(null, layer, 0f);
                }
            }

            private void Update()
            {
                var animator = GetComponent<Animator>();
                var names = new HashSet<string>();
                foreach (string entry in Events)
                {
                    names.Add(entry.Split('|')[0]);
                }
                foreach (string exit in Exits)
                {
                    names.Add(exit.Split('|')[0]);
                }
                names.Remove("");
                var playing = new Dictionary<string, (int layer, float time)>();
                for (int layer = 0; layer < Layers; layer++)
                {
                    AnimatorStateInfo info = animator.GetCurrentAnimatorStateInfo(layer);
                    string state = null;
                    foreach (string name in names)
                    {
                        state = info.IsName(name) ? name : state;
                    }
                    if (state != _states[layer] || info.normalizedTime < _times[layer])
                    {
                        // A new play of the layer's state: its events may fire again.
                        for (int i = 0; i < Events.Count; i++)
                        {
                            string eventState = Events[i].Split('|')[0];
                            if (eventState != "" && (eventState == state || eventState == _states[layer]))
                            {
                                _fired.Remove(i);
                            }
                        }
                    }
                    _states[layer] = state;
                    _times[layer] = info.normalizedTime;
                    if (state != null)
                    {
                        playing[state] = (layer, info.normalizedTime);
                    }
                }
                float shown = (Time.time - _shownAt) / Animator.PlaceholderStateLength;
                for (int i = 0; i < Events.Count; i++)
                {
                    string[] parts = Events[i].Split('|');
                    float time = float.Parse(parts[1], System.Globalization.CultureInfo.InvariantCulture);
                    float played = parts[0] == "" ? shown : playing.TryGetValue(parts[0], out var at) ? at.time : -1f;
                    if (played >= time && _fired.Add(i))
                    {
                        Call(parts[2]);
                    }
                }
                foreach (string exit in Exits)
                {
                    string[] parts = exit.Split('|');
                    if (playing.TryGetValue(parts[0], out var at) && at.time >= 1f)
                    {
                        animator.Play(parts[1], at.layer, 0f);
                    }
                }
            }

            private void Call(string method)
            {
                if (method.StartsWith("Show "))
                {
                    transform.Find(method.Substring(5)).gameObject.SetActive(true);
                    return;
                }
                foreach (Component component in GetComponents<Component>())
                {
                    var info = component.GetType().GetMethod(method, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public);
                    if (info != null && info.GetParameters().Length == 0)
                    {
                        info.Invoke(component, null);
                    }
                }
            }
        }
    }
}
