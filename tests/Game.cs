using System.IO;
using NodeCanvas.StateMachines;
using Player;
using Stubs;
using UnityEngine.SceneManagement;

namespace Tests
{
    /// <summary>The game started as the player starts it, and driven with the player's commands.</summary>
    internal static class Game
    {
        public static string NewFolder()
        {
            return Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        }

        /// <summary>Starts the game on this data folder, past the store's login and the tips.</summary>
        public static Commands Boot(string folder)
        {
            Engine.Reset(folder);
            SceneTable.Register();
            SceneManager.LoadScene(SceneTable.FirstScene);
            var commands = new Commands(TextWriter.Null);
            Run(commands, "wait 2", "click Canvas/StartTips/ButtonOK");
            return commands;
        }

        public static void Run(Commands commands, params string[] lines)
        {
            foreach (string line in lines)
            {
                commands.Run(line);
            }
        }

        /// <summary>A new run with class 0, over the saved one when there is one; the board is built meanwhile.</summary>
        public static void NewRun(Commands commands, bool overwrite)
        {
            Run(commands, "click Canvas/MainMenu/ButtonNewGame", "wait 1", "tap Canvas/ChooseClass/Slot0", "wait 1", "click Canvas/ChooseClass/Go", "wait 2");
            if (overwrite)
            {
                Run(commands, "click Canvas/ConfirmOverwrite/Confirm/ButtonYes", "wait 2");
            }
            Run(commands, "wait 5");
        }

        /// <summary>The main procedure's state, as its owner shows it ("Main: Idle", "Main: Battle/PlayerAction").</summary>
        public static string State()
        {
            return ((IDescribed) Engine.Find("MainProcedureManager").GetComponent<FSMOwner>()).Describe();
        }
    }
}
