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
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            string commands = Path.Combine(folder, "commands.txt");
            File.WriteAllText(commands, "frames 10\ndump\nquit\nframes 1\n");
            TextWriter console = Console.Out;
            var output = new StringWriter();
            Console.SetOut(output);
            try
            {
                Assert.Equal(0, Player.Program.Main(new[] {"--data", Path.Combine(folder, "data"), commands}));
            }
            finally
            {
                Console.SetOut(console);
            }
            Assert.Equal(11, UnityEngine.Time.frameCount);
            Assert.Contains("[Start]" + Environment.NewLine + "  Main Camera : Camera", output.ToString());
        }
    }
}
