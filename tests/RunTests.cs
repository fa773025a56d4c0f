using System.Collections.Generic;
using System.IO;
using NodeCanvas.StateMachines;
using Player;
using RensaNix.SyreTia.Battle;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.Map;
using RensaNix.SyreTia.Role;
using Stubs;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests
{
    public class RunTests
    {
        private const string Controller = "BattleCanvas/UIFormBattle/PlayerController";

        /// <summary>Starts the game on this data folder as the player does, past the store's login and the tips.</summary>
        private static Commands Boot(string folder)
        {
            Engine.Reset(folder);
            SceneTable.Register();
            SceneManager.LoadScene(SceneTable.FirstScene);
            var commands = new Commands(TextWriter.Null);
            Run(commands, "wait 2", "click Canvas/StartTips/ButtonOK");
            return commands;
        }

        private static void Run(Commands commands, params string[] lines)
        {
            foreach (string line in lines)
            {
                commands.Run(line);
            }
        }

        /// <summary>A new run with class 0, over the saved one when there is one; the board is built meanwhile.</summary>
        private static void NewRun(Commands commands, bool overwrite)
        {
            Run(commands, "click Canvas/MainMenu/ButtonNewGame", "wait 1", "tap Canvas/ChooseClass/Slot0", "wait 1", "click Canvas/ChooseClass/Go", "wait 2");
            if (overwrite)
            {
                Run(commands, "click Canvas/ConfirmOverwrite/Confirm/ButtonYes", "wait 2");
            }
            Run(commands, "wait 5");
        }

        /// <summary>The main procedure's state, as its owner shows it ("Main: Idle", "Main: Battle/PlayerAction").</summary>
        private static string State()
        {
            return ((IDescribed) Engine.Find("MainProcedureManager").GetComponent<FSMOwner>()).Describe();
        }

        [Fact]
        public void NewRunReachesTheBoardsIdleStateInTheTutorialThenInLevelZero()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            NewRun(Boot(folder), false);
            Assert.Equal("Main: Idle", State());
            Assert.Equal(-1, GameDef.Get.Player.Level);
            Assert.Contains("Choose1 : Button", Commands.Dump("UI/LearnUI"));
            Assert.Empty(Engine.Exceptions);

            // The tutorial is played once (PlayerPrefs FirstTime): the next run starts at level 0.
            NewRun(Boot(folder), true);
            Assert.Equal("Main: Idle", State());
            Assert.Equal(0, GameDef.Get.Player.Level);
            Assert.Equal("", Commands.Dump("UI/LearnUI"));
            Assert.Contains("Go : Button", Commands.Dump("UI/MovingUI/RightButtons"));
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void BattleRunsFromItsStartThroughBothTurnsAndTheSettleToItsEnd()
        {
            Commands commands = Boot(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));
            Run(commands, "click Canvas/MainMenu/ButtonSettings", "toggle Canvas/Settings/LearnTipsPanel/Toggle off", "key escape", "wait 1");
            NewRun(commands, false);
            Assert.Equal("Main: Idle", State());

            // The map's GoBattle meets a monster; on each of the player's turns two dice are tossed from the hand,
            // then Confirm ends the turn; a loss is confirmed at the death screen.
            commands.Run("click UI/MovingUI/RightButtons/GoBattle");
            var battle = GameManagerEntry.GetManager<BattleManager>();
            PlayerEntity player = battle.PlayerEntity;
            var states = new List<string>();
            var enemyHps = new List<int>();
            for (int frame = 0; frame < 30 * 600; frame++)
            {
                string state = State();
                if (states.Count == 0 || states[states.Count - 1] != state)
                {
                    states.Add(state);
                }
                if (states.Contains("Main: Battle/BattleStart") && !state.StartsWith("Main: Battle"))
                {
                    break;
                }
                if (state == "Main: Battle/PlayerAction" && player.BattlePlayerController.ActiveController)
                {
                    enemyHps.Add(battle.EnemyEntity.RoleState.Hp);
                    Run(commands, player.SiteDices.Count < 2 && player.HandDices.Count > 0
                        ? new[] {$"tap {Controller}/HandDiceBar/HandCard(Clone)", "wait 1.5"}
                        : new[] {$"tap {Controller}/ButtonConfirm"});
                }
                else if (state == "Main: Battle/StayInDead")
                {
                    Run(commands, $"click {Controller}/ConfirmDie/Button", "wait 1");
                }
                else
                {
                    commands.Run("frames 1");
                }
            }

            foreach (string step in new[] {"EnterBattle", "Battle/BattleStart", "Battle/PlayerAction", "Battle/PlayerActionEnd",
                         "Battle/EnemyAction", "Battle/EnemyActionEnd", "Battle/RoundEnd", "Battle/UpdateRound", "Battle/RoleDead", "Battle/CheckRoundResult"})
            {
                Assert.True(states.Contains("Main: " + step), string.Join(", ", states));
            }
            // The settles hurt the enemy between the player's turns.
            Assert.True(enemyHps[0] > enemyHps[enemyHps.Count - 1]);
            bool won = states.Contains("Main: Battle/BattleWin");
            Assert.True(won || states.Contains("Main: Battle/StayInDead"));
            if (won)
            {
                // Back on the board, ready for the next move.
                commands.Run("wait 1");
                Assert.Equal("Main: Idle", State());
                Assert.Equal("", Commands.Dump("BattleRoot"));
            }
            Assert.Empty(Engine.Exceptions);
        }
    }
}
