// The start: Unity loads the first scene and runs frames; this does that part, then reads a person's
// commands from a file named as argument, or from standard input.
using System;
using System.Globalization;
using System.IO;
using Stubs;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Player
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            string commandsFile = null;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--data" && i + 1 < args.Length)
                {
                    Engine.PersistentDataPath = Path.GetFullPath(args[++i]);
                }
                else
                {
                    commandsFile = args[i];
                }
            }
            Engine.Reset();
            SceneTable.Register();
            SceneManager.LoadScene(SceneTable.FirstScene);
            Engine.Step();

            var commands = new Commands(Console.Out);
            using (TextReader input = commandsFile == null ? Console.In : new StreamReader(commandsFile))
            {
                string line;
                while ((line = input.ReadLine()) != null)
                {
                    if (!commands.Run(line) || Engine.QuitRequested)
                    {
                        break;
                    }
                }
            }
            // Unity writes PlayerPrefs when the application quits.
            PlayerPrefs.Save();
            return 0;
        }
    }
}
