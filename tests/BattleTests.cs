using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Player;
using RensaNix.SyreTia.Ability.Passive;
using RensaNix.SyreTia.Battle;
using RensaNix.SyreTia.Data.Base;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.GameFramework.Christina;
using RensaNix.SyreTia.GameFramework.LoadSave;
using RensaNix.SyreTia.GameFramework.Template;
using RensaNix.SyreTia.Map;
using RensaNix.SyreTia.Map.Battle.Item;
using RensaNix.SyreTia.Utility;
using Stubs;
using Xunit;

namespace Tests
{
    /// <summary>The battle's jobs, each entered with the map's GoBattle (unless the job is another entry) and driven
    /// with the player's commands.</summary>
    public class BattleTests
    {
        private const string Form = "BattleCanvas/UIFormBattle";
        private const string Controller = Form + "/PlayerController";
        private const string HandCard = Controller + "/HandDiceBar/HandCard(Clone)";

        private static BattleManager Battle => GameManagerEntry.GetManager<BattleManager>();

        /// <summary>A new run at level 0 (lessons off, both generators from their first seed), waiting on the board.</summary>
        private static Commands NewRun()
        {
            Commands commands = Game.LevelZeroRun(Game.NewFolder(), 0);
            Assert.Equal("Main: Idle", Game.State());
            return commands;
        }

        /// <summary>The run, GoBattle, and the player's first turn (the monster moves first in round 1); the items are put
        /// in the pack first, as a save restores them (battle props to the battle slots).</summary>
        private static Commands ToPlayersTurn(params int[] items)
        {
            Commands commands = NewRun();
            GameManagerEntry.GetManager<PackListUIManager>().Load(items.ToList());
            commands.Run("click UI/MovingUI/RightButtons/GoBattle");
            Game.Until(commands, Game.PlayersTurn);
            return commands;
        }

        private static string Text(string path)
        {
            return Commands.Dump(path).Trim();
        }

        [Fact]
        public void PlayersTurnTossesPickedDiceToTheSiteAndTheNextTurnDrawsOneFromTheDeck()
        {
            Commands commands = ToPlayersTurn();
            var player = Battle.PlayerEntity;
            Assert.Equal(6, player.HandDices.Count);
            for (int i = 0; i < 3; i++)
            {
                Game.Run(commands, $"tap {HandCard}", "wait 1.5");
            }
            Assert.Equal(3, player.HandDices.Count);
            Assert.Equal(3, player.SiteDices.Count);
            int total = player.SiteDices.Sum(dice => dice.Point);
            Assert.Equal(total, player.TotalPoint);
            Assert.Contains($"\"{total}\"", Text(Form + "/PlayerRole/_textTotalPoint/TotalPoint"));

            // Confirm ends the turn; the player's next turn (first in round 2) draws one die into the hand.
            int deck = player.CardDeck.Count();
            commands.Run($"tap {Controller}/ButtonConfirm");
            Game.Until(commands, () => Game.State() == "Main: Battle/UpdateRound");
            Game.Until(commands, Game.PlayersTurn);
            Assert.Equal(2, Battle.RoundCount);
            Assert.Equal(4, player.HandDices.Count);
            Assert.Equal(deck - 1, player.CardDeck.Count());
            Assert.Empty(player.SiteDices);
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void TheMapsButtonsGetNoClickDuringABattleWhileTheMapsCamerasAreOff()
        {
            Commands commands = ToPlayersTurn();
            var cell = BoardManager.GetCurrentNode().nodeEvent;
            var said = new StringWriter();
            new Commands(said).Run("click UI/MovingUI/RightButtons/GoBattle");
            Assert.Contains("GoBattle is under canvas UI, whose camera UI_3d_fix_Camera is off", said.ToString());
            Assert.Same(cell, BoardManager.GetCurrentNode().nodeEvent);
            Assert.Equal("Main: Battle/PlayerAction", Game.State());
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void ActiveAbilityTappedOnThePlayersTurnCostsHpAndReplenishesTheHand()
        {
            Commands commands = ToPlayersTurn();
            // Class 0's first ability (Blood Price) pays HP to draw two dice from the deck.
            Game.Run(commands, $"tap {HandCard}", "wait 1.5", $"tap {HandCard}", "wait 1.5");
            var player = Battle.PlayerEntity;
            Assert.Equal(4, player.HandDices.Count);
            Assert.True(player.RoleState.ActiveAbilities[0].CanActivate);
            int hp = player.RoleState.Hp;

            Game.Run(commands, $"tap {Controller}/ActiveAbility", "wait 1.5");
            Assert.Equal(6, player.HandDices.Count);
            // Its price is a share of the max HP, taken as damage.
            Assert.InRange(player.RoleState.Hp, 1, hp - 1);
            Assert.Equal(2, player.SiteDices.Count);
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void SettleLetsTheHigherTotalHitTheLowerWhichDoesNotHitBack()
        {
            Commands commands = ToPlayersTurn();
            var player = Battle.PlayerEntity;
            var enemy = Battle.EnemyEntity;
            // The monster tossed first; the player tosses until its total beats the monster's.
            while (player.TotalPoint <= enemy.TotalPoint && player.HandDices.Count > 0)
            {
                Game.Run(commands, $"tap {HandCard}", "wait 1.5");
            }
            Assert.True(player.TotalPoint > enemy.TotalPoint, $"{player.TotalPoint} vs {enemy.TotalPoint}");
            Assert.Equal(player.TotalPoint.ToString(), Text(Form + "/PlayerRole/_textTotalPoint/TotalPoint").Split('"')[1]);
            int enemyHp = enemy.RoleState.Hp, enemyArmor = enemy.RoleState.Armor, playerHp = player.RoleState.Hp;
            int attack = player.RoleState.Attack;

            commands.Run($"tap {Controller}/ButtonConfirm");
            Game.Until(commands, () => Game.State() == "Main: Battle/UpdateRound");
            // The winner's attack (the monster has no armor to take it first) goes to the loser's HP; no hit back.
            Assert.Equal(0, enemyArmor);
            Assert.Equal(enemyHp - attack, enemy.RoleState.Hp);
            Assert.Equal(playerHp, player.RoleState.Hp);
            Assert.Equal($"{enemy.RoleState.Hp}/{enemy.RoleState.MaxHp}", Text(Form + "/EnemyRole/_hpBar/Text").Split('"')[1]);
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void SettleLostIsTakenByTheArmorFirst()
        {
            Commands commands = ToPlayersTurn();
            var player = Battle.PlayerEntity;
            var enemy = Battle.EnemyEntity;
            Game.Run(commands, $"tap {HandCard}", "wait 1.5");
            Assert.True(player.TotalPoint < enemy.TotalPoint);
            int hp = player.RoleState.Hp, armor = player.RoleState.Armor, attack = enemy.RoleState.Attack;
            Assert.True(armor > 0 && attack <= armor, $"armor {armor}, attack {attack}");

            commands.Run($"tap {Controller}/ButtonConfirm");
            Game.Until(commands, () => Game.State() == "Main: Battle/UpdateRound");
            Assert.Equal(armor - attack, player.RoleState.Armor);
            Assert.Equal(hp, player.RoleState.Hp);
            Assert.Contains($"\"{armor - attack}\"", Text(Form + "/PlayerRole/_uiTipsArmor/Armor"));
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void CritChanceGrowsOnEachMissAndAHitMultipliesTheDamage()
        {
            ToPlayersTurn();
            var player = Battle.PlayerEntity;
            var crit = player.RoleState.CritCalc;
            // Class 0: 5% on the panel, times 1.5 on a hit (truncated toward zero).
            crit.CurrentCrit = -1f;
            Assert.False(player.CheckCritical(-5).IsCritical);
            Assert.Equal(-0.95f, crit.CurrentCrit, 3);
            crit.CurrentCrit = 1f;
            var hit = player.CheckCritical(-5);
            Assert.True(hit.IsCritical);
            Assert.Equal(-7, hit.Damage);
            Assert.Equal(0.05f, crit.CurrentCrit, 3);
            // Healing never crits, and leaves the chance as it is.
            crit.CurrentCrit = 1f;
            Assert.False(player.CheckCritical(5).IsCritical);
            Assert.Equal(1f, crit.CurrentCrit);
        }

        [Fact]
        public void WonBattleEndsThroughTheWinAndLeavesToTheMapWithTheMonsterDefeated()
        {
            Commands commands = ToPlayersTurn();
            int monster = Battle.EnemyEntity.TrueId;
            // Confirm with no dice: the monster (second in even rounds) tosses none either, and at a tie both attack.
            var states = Game.Until(commands, () =>
            {
                if (Game.PlayersTurn())
                {
                    commands.Run($"tap {Controller}/ButtonConfirm");
                }
                return Game.State() == "Main: Treasure";
            });
            Assert.Equal(new[] {"Main: Battle/RoleDead", "Main: Battle/CheckRoundResult", "Main: Battle/BattleWin", "Main: Battle/ShowRewards",
                "Main: Battle/ExitAnim", "Main: Treasure"}, states.Skip(states.Count - 6));
            // The loot window shows the monster's drops and coins; Get all takes them, and the board waits again.
            commands.Run("wait 2");
            int money = GameDef.Get.Player.Money;
            Assert.Contains("Image(sprite \"Coin\")", Commands.Dump(Game.Chest));
            states = Game.TakeLoot(commands);
            Assert.Equal(new[] {"Main: LeaveEvent", "Main: BeforeIdle", "Main: AfterBeforeIdle", "Main: Idle"}, states.Skip(states.Count - 4));
            Assert.True(GameDef.Get.Player.Money > money);
            Assert.Contains(monster, SingletonBehaviour<LoadSave>.Instance.Unlock.DefeatMonsterIds);
            Assert.False(Battle.IsInBattle);
            Assert.Equal("", Commands.Dump("BattleRoot"));
            Assert.Contains("Go : Button", Commands.Dump("UI/MovingUI/RightButtons"));
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void RunawayButtonShownWithTheEscapeItemLeavesTheBattleAndSpendsTheItem()
        {
            // Item 11 (SpecialProps.AvoidBattle) held in the pack.
            Commands commands = ToPlayersTurn(11);
            Assert.Contains("ButtonRunaway : UIHighLightButton", Commands.Dump(Controller));

            commands.Run($"tap {Controller}/ButtonRunaway");
            var states = Game.Until(commands, () => Game.State() == "Main: Idle");
            Assert.Equal("Main: Battle/ExitAnim", states[0]);
            Assert.DoesNotContain("Main: Battle/BattleWin", states);
            Assert.Null(GameManagerEntry.GetManager<PackListUIManager>().FindItem(11));
            Assert.Equal("Main: Idle", Game.State());
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void RunawayButtonIsHiddenWithoutTheEscapeItem()
        {
            ToPlayersTurn();
            Assert.DoesNotContain("ButtonRunaway", Commands.Dump(Controller));
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void DeathInBattleShowsTheDeathScreenAndConfirmGoesToGameOver()
        {
            // Giving up from the battle's option menu takes all the player's HP.
            Commands commands = ToPlayersTurn();
            Game.Run(commands, $"tap {Form}/Menu", "wait 1", "click OptionMenu/Canvas/OptionMenu/ButtonGiveUp");
            var states = Game.Until(commands, () => Game.State() == "Main: Battle/StayInDead");
            Assert.Equal("Main: Battle/CheckRoundResult", states[0]);
            Assert.Equal(0, Battle.PlayerEntity.RoleState.Hp);
            Assert.Contains("Button : Button", Commands.Dump(Controller + "/ConfirmDie"));

            commands.Run($"click {Controller}/ConfirmDie/Button");
            states = Game.Until(commands, () => Game.State() == "Main: DeadScreen");
            Assert.True(states.Contains("Main: GameOver"), string.Join(", ", states) + string.Join("\n", Engine.Exceptions));
            Assert.Equal("Main: DeadScreen", Game.State());
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void BattlePropTappedFromItsSlotAddsToTheTotalAndEmptiesTheSlot()
        {
            // Prop 3501 (+2 to the total point this round) in the pack's first battle slot.
            Commands commands = ToPlayersTurn(3501);
            Assert.Equal(0, Battle.PlayerEntity.TotalPoint);

            Game.Run(commands, $"tap {Controller}/BattleItems/Item0", "wait 1.5");
            Assert.Equal(2, Battle.PlayerEntity.TotalPoint);
            Assert.Contains("\"2\"", Text(Form + "/PlayerRole/_textTotalPoint/TotalPoint"));
            Assert.Null(GameManagerEntry.GetManager<PackListUIManager>().FindItem(3501));

            // The slot is empty: a second tap does nothing.
            Game.Run(commands, $"tap {Controller}/BattleItems/Item0", "wait 1.5");
            Assert.Equal(2, Battle.PlayerEntity.TotalPoint);
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void BattlePropIsNotUsedUnderCurseTen()
        {
            Commands commands = ToPlayersTurn(3501);
            // Hard mode, level 0, with curse 10 picked (as CurseSelectUI saves it).
            var unlock = SingletonBehaviour<LoadSave>.Instance.Unlock;
            unlock.Cmode = (int) Mode.Hard;
            unlock.HardLevel = 0;
            GameDef.Get.CurseIns.Load(new CurseSave {HardLevel = new List<AnArray> {new AnArray {CursesIds = new List<int> {10}}}});
            GameDef.Get.CurseIns.LoadCursesOnly();

            Game.Run(commands, $"tap {Controller}/BattleItems/Item0", "wait 1.5");
            Assert.Equal(0, Battle.PlayerEntity.TotalPoint);
            Assert.NotNull(GameManagerEntry.GetManager<PackListUIManager>().FindItem(3501));
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void BattleCellEntersABattleWithTheCellsMonsterBuiltFromItsData()
        {
            Commands commands = NewRun();
            // The map's dice walk onto a battle cell (README, "A run on the board").
            commands.Run("click UI/MovingUI/RightButtons/Go");
            // The first turn's start, before a die of either side is cast.
            var states = Game.Until(commands, () => Game.State() == "Main: Battle/PlayerAction" || Game.State() == "Main: Battle/EnemyAction");
            var enemy = Battle.EnemyEntity;
            var data = GameManagerEntry.GetManager<RensaNix.SyreTia.Data.DataManager>().GetMonsterData(enemy.TrueId);
            // Normal mode: the level formulas leave the data's values as they are.
            Assert.Equal(data.MaxHp, enemy.RoleState.MaxHp);
            Assert.Equal(data.MaxHp, enemy.RoleState.Hp);
            states.AddRange(Game.Until(commands, Game.PlayersTurn));
            Assert.Contains("Main: CellEvent", states);
            Assert.True(states.Contains("Main: Battle/PlayerAction"), string.Join(", ", states) + string.Join("\n", Engine.Exceptions));
            Assert.Equal(data.Attack, enemy.RoleState.Attack);
            Assert.Equal(data.AI, enemy.MonsterState.AI);
            Assert.Contains($"\"{enemy.RoleState.Hp}/{data.MaxHp}\"", Text(Form + "/EnemyRole/_hpBar/Text"));
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void QueuedMonsterIsFoughtWhenTheBoardComesBackBeforeIdle()
        {
            Commands commands = ToPlayersTurn();
            // An event's effect queues a monster (EventManager: GameDef.ContinueMonsters); the battle going on is won.
            GameDef.Get.ContinueMonsters = new List<int> {2};
            var states = Game.Until(commands, () =>
            {
                if (Game.PlayersTurn())
                {
                    commands.Run($"tap {Controller}/ButtonConfirm");
                }
                return Game.State() == "Main: Battle/BattleWin";
            });
            states = Game.Until(commands, () => Game.State() == "Main: Treasure");
            states.AddRange(Game.TakeLoot(commands, Game.PlayersTurn));
            Assert.True(states.Contains("Main: BeforeIdle"), string.Join(", ", states));
            Assert.DoesNotContain("Main: Idle", states);
            Assert.Equal(2, Battle.EnemyEntity.TrueId);
            Assert.Empty(GameDef.Get.ContinueMonsters);
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void MonsterMovesFirstInOddRoundsAndThePlayerInEvenRounds()
        {
            Commands commands = NewRun();
            commands.Run("click UI/MovingUI/RightButtons/GoBattle");
            var states = Game.Until(commands, () =>
            {
                if (Game.PlayersTurn())
                {
                    commands.Run($"tap {Controller}/ButtonConfirm");
                }
                return Battle.RoundCount == 3;
            });
            string[] turns = states.Where(state => state == "Main: Battle/EnemyPrepare" || state == "Main: Battle/PlayerAction" || state == "Main: Battle/UpdateRound")
                .Select(state => state.Substring("Main: Battle/".Length)).ToArray();
            Assert.Equal(new[] {"EnemyPrepare", "PlayerAction", "UpdateRound", "PlayerAction", "EnemyPrepare", "UpdateRound"}, turns);
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void EnemyTurnRunsItsBehaviourTreeWhichTossesItsDiceAndEndsBeforeTheTimeout()
        {
            Commands commands = NewRun();
            commands.Run("click UI/MovingUI/RightButtons/GoBattle");
            Game.Until(commands, () => Game.State() == "Main: Battle/EnemyAction");
            var enemy = Battle.EnemyEntity;
            Assert.Empty(enemy.SiteDices);
            int frames = 0;
            for (; Game.State() == "Main: Battle/EnemyAction" && frames < 30 * 11; frames++)
            {
                commands.Run("frames 1");
            }
            // Normal.json, moving first: dice from the largest, up to three, toward 80% of the hand's total; it ends its
            // turn itself, well before the procedure's 10 s timeout.
            Assert.Equal("Main: Battle/EnemyActionEnd", Game.State());
            Assert.InRange(frames, 1, 30 * 10 - 1);
            commands.Run("wait 1");
            Assert.InRange(enemy.SiteDices.Count, 1, 3);
            Assert.Equal(enemy.SiteDices.Sum(dice => dice.Point), enemy.TotalPoint);
            Assert.Contains($"\"{enemy.TotalPoint}\"", Text(Form + "/EnemyRole/_textTotalPoint/TotalPoint"));
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void RestartFromTheOptionMenuReplaysTheBattleFromItsStart()
        {
            Commands commands = ToPlayersTurn();
            int enemyHp = Battle.EnemyEntity.RoleState.MaxHp;
            // Two rounds: the tie of round 2 hurts the monster.
            Game.Until(commands, () =>
            {
                if (Game.PlayersTurn() && Battle.RoundCount < 3)
                {
                    commands.Run($"tap {Controller}/ButtonConfirm");
                }
                return Game.PlayersTurn() && Battle.RoundCount == 3;
            });
            Assert.True(Battle.EnemyEntity.RoleState.Hp < enemyHp);

            Game.Run(commands, $"tap {Form}/Menu", "wait 1");
            Assert.Contains("ButtonRestartBattle : Button", Commands.Dump("OptionMenu/Canvas/OptionMenu"));
            commands.Run("click OptionMenu/Canvas/OptionMenu/ButtonRestartBattle");
            var states = Game.Until(commands, Game.PlayersTurn);
            Assert.Equal(new[] {"Main: RestartBattle", "Main: EnterBattle", "Main: Battle/BattleStart"}, states.Take(3));
            Assert.Equal(1, Battle.RoundCount);
            Assert.Equal(enemyHp, Battle.EnemyEntity.RoleState.Hp);

            // The battle played again to its end (the monster left with 1 HP): back on the board, the map's cameras are
            // on again.
            Battle.EnemyEntity.TakeTrueEffect(1 - enemyHp);
            Game.Until(commands, () =>
            {
                if (Game.PlayersTurn())
                {
                    commands.Run($"tap {Controller}/ButtonConfirm");
                }
                return Game.State() == "Main: Treasure";
            });
            Game.TakeLoot(commands);
            Assert.True(Engine.Find("GameDef/Player/MovingCamera/Main Camera").activeInHierarchy);
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void RewardsPageAfterAWinAddsThePickedRewardToThePlayer()
        {
            // The page is BattleManager's debug option ShowRewards (off in the scene), set as the inspector would.
            Commands commands = ToPlayersTurn();
            Engine.SetField(Battle, "_showRewards", true);
            Game.Until(commands, () =>
            {
                if (Game.PlayersTurn())
                {
                    commands.Run($"tap {Controller}/ButtonConfirm");
                }
                return Game.State() == "Main: Battle/ShowRewards";
            });
            commands.Run("wait 1");
            Assert.Equal("Main: Battle/ShowRewards", Game.State());
            var offered = GameManagerEntry.GetManager<RewardManager>().RewardEntities;
            Assert.Equal(3, offered.Count);
            Assert.Equal(offered[1].GetContentDescription(), Game.Text(Form + "/RewardPage/Reward1/Text"));

            Game.Run(commands, $"tap {Form}/RewardPage/Reward1", "wait 2");
            Assert.Equal("Main: Treasure", Game.State());
            Assert.Equal(new[] {offered[1].Id}, Battle.PlayerEntity.RoleState.RewardEntities.Select(reward => reward.Id));
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void ARestartTakesTheLastBattlesEffectsAway()
        {
            // Class 0's active ability plays its effect, which stays until the battle's effects are taken away.
            Commands commands = ToPlayersTurn();
            Game.Run(commands, $"tap {Controller}/ActiveAbility", "wait 1.5");
            Assert.Contains("ActiveAbility_1_a(Clone)", Commands.Dump(Form));
            Game.Run(commands, $"tap {Form}/Menu", "wait 1", "click OptionMenu/Canvas/OptionMenu/ButtonRestartBattle");
            Game.Until(commands, Game.PlayersTurn);
            Assert.DoesNotContain("ActiveAbility_1_a(Clone)", Commands.Dump(Form));
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void PassiveIconTappedOnThePlayersTurnSwitchesThePassiveAndIsNotSwitchedOnTheMonstersTurn()
        {
            // A passive installed on the board as equipment installs it (Sharp Edge: 2 more physical damage dealt).
            Commands commands = NewRun();
            var data = new PassiveAbilityValueData {Id = 30, Parameters = new[] {-2f}};
            var passive = BasePassiveAbility.Create(data, data.Parameters, BasePassiveAbility.PassiveAbilityAttachType.Equip);
            passive.IsEffective = true;
            GameManagerEntry.GetManager<ChristinaManager>().Player.InstallPassiveAbility(passive);
            commands.Run("click UI/MovingUI/RightButtons/GoBattle");
            string icon = Form + "/PlayerRole/Passives/Passive0";

            // The monster moves first in round 1: the icon is not interactable.
            Game.Until(commands, () => Game.State() == "Main: Battle/EnemyAction");
            Game.Run(commands, $"tap {icon}", "frames 1");
            Assert.True(passive.IsEffective);

            // On the player's turn a tap switches it off, and its tips say so; a second tap switches it on again.
            Game.Until(commands, Game.PlayersTurn);
            Game.Run(commands, $"tap {icon}", $"longpress {icon}", "frames 1");
            Assert.False(passive.IsEffective);
            Assert.EndsWith("未生效", Game.Text(Form + "/Tips/Passive/Line0/Text"));
            commands.Run($"tap {icon}");
            Assert.True(passive.IsEffective);
            Assert.Empty(Engine.Exceptions);
        }
    }
}
