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

        [Fact]
        public void NewRunReachesTheBoardsIdleStateInTheTutorialThenInLevelZero()
        {
            string folder = Game.NewFolder();
            Game.NewRun(Game.Boot(folder), false);
            Assert.Equal("Main: Idle", Game.State());
            Assert.Equal(-1, GameDef.Get.Player.Level);
            Assert.Contains("Choose1 : Button", Commands.Dump("UI/LearnUI"));
            Assert.Empty(Engine.Exceptions);

            // The tutorial is played once (PlayerPrefs FirstTime): the next run starts at level 0.
            Game.NewRun(Game.Boot(folder), true);
            Assert.Equal("Main: Idle", Game.State());
            Assert.Equal(0, GameDef.Get.Player.Level);
            Assert.Equal("", Commands.Dump("UI/LearnUI"));
            Assert.Contains("Go : Button", Commands.Dump("UI/MovingUI/RightButtons"));
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void BattleRunsFromItsStartThroughBothTurnsAndTheSettleToItsEnd()
        {
            Commands commands = Game.Boot(Game.NewFolder());
            Game.Run(commands, "click Canvas/MainMenu/ButtonSettings", "toggle Canvas/Settings/LearnTipsPanel/Toggle off", "key escape", "wait 1");
            Game.NewRun(commands, false);
            Assert.Equal("Main: Idle", Game.State());

            // The map's GoBattle meets a monster; on each of the player's turns two dice are tossed from the hand,
            // then Confirm ends the turn; a loss is confirmed at the death screen.
            commands.Run("click UI/MovingUI/RightButtons/GoBattle");
            var battle = GameManagerEntry.GetManager<BattleManager>();
            PlayerEntity player = battle.PlayerEntity;
            var states = new List<string>();
            var enemyHps = new List<int>();
            for (int frame = 0; frame < 30 * 600; frame++)
            {
                string state = Game.State();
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
                    Game.Run(commands, player.SiteDices.Count < 2 && player.HandDices.Count > 0
                        ? new[] {$"tap {Controller}/HandDiceBar/HandCard(Clone)", "wait 1.5"}
                        : new[] {$"tap {Controller}/ButtonConfirm"});
                }
                else if (state == "Main: Battle/StayInDead")
                {
                    Game.Run(commands, $"click {Controller}/ConfirmDie/Button", "wait 1");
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
                // Back on the board after the loot, ready for the next move.
                Game.TakeLoot(commands);
                Assert.Equal("Main: Idle", Game.State());
                Assert.Equal("", Commands.Dump("BattleRoot"));
            }
            Assert.Empty(Engine.Exceptions);
        }
    }
}
