/*
 * Runs the player's entry point against a throwaway data folder and a command script, capturing
 * console output, then checks the dump for the Start scene's camera and the menu's version text,
 * and that the engine stub recorded no exceptions.
 */
using System;
using System.IO;
using Xunit;

namespace Tests
{
    public class PlayerStartTests
    {
        [Fact]
        public void PlayerLoadsTheFirstSceneAndDumpsItsHierarchy()
        {
            // A random name gives each run its own empty folder, so no earlier save affects the
            // result.
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            string commands = Path.Combine(folder, "commands.txt");
            File.WriteAllText(commands, "frames 10\ndump\nquit\n");
            TextWriter console = Console.Out;
            var output = new StringWriter();
            Console.SetOut(output);
            try
            {
                Assert.Equal(0, Player.Program.Main(new[] {"--data", Path.Combine(folder, "data"), commands}));
            }
            finally
            {
                // Restored in finally so a failing Main doesn't leave later tests writing into
                // this StringWriter.
                Console.SetOut(console);
            }
            // The README's first example: the Start scene's objects, and the main menu showing the game's version.
            Assert.Contains("[Start]" + Environment.NewLine + "  Main Camera : Camera", output.ToString());
            Assert.Contains("_textVersion : TextMeshProUGUI(text \"1.0.0\")", output.ToString());
            Assert.Empty(Stubs.Engine.Exceptions);
        }
    }
}
