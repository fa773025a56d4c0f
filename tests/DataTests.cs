/*
 * Loads the game's data once for each mode, with the managers set up as the battle scene sets
 * them. It then runs DataManager's private parameter check and compares the loaded caches against
 * the monster JSON for that mode. Engine output goes to a buffer, so any logged "Error:" line
 * fails the test.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json.Linq;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Battle;
using RensaNix.SyreTia.Data;
using RensaNix.SyreTia.GameFramework.LoadSave;
using RensaNix.SyreTia.GameFramework.Template;
using Stubs;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class DataTests
    {
        /// <summary>
        /// Modes 0 and 1 read the easy monster file and mode 5 the endless one; the second argument
        /// names that file.
        /// </summary>
        [Theory]
        [InlineData(0, "EasyMonsterDataContainer")]
        [InlineData(1, "EasyMonsterDataContainer")]
        [InlineData(5, "EndlessMonsterDataContainer")]
        public void LoadDataRunsInEachModeAndPassesTheGamesOwnChecks(int mode, string monsterFile)
        {
            // A fresh random folder keeps each case's saves apart.
            Engine.Reset(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));
            TextWriter console = Engine.Out;
            var log = new StringWriter();
            Engine.Out = log;
            try
            {
                // The second argument is 1 only for mode 1, and 0 otherwise.
                SingletonBehaviour<LoadSave>.Instance.SetMode(mode, mode == 1 ? 1 : 0);
                // The check builds monsters with their abilities, as the battle scene does.
                var managers = new GameObject("Managers");
                managers.AddComponent<BattleConfig>();
                managers.AddComponent<AbilityManager>();
                var data = managers.AddComponent<DataManager>();
                Engine.Step();
                data.LoadData();
                // CheckDataParameters is non-public, so it is invoked through reflection with no
                // arguments.
                typeof(DataManager).GetMethod("CheckDataParameters", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(data, null);

                Assert.Empty(Engine.Exceptions);
                Assert.DoesNotContain("Error:", log.ToString());
                Assert.Equal(new[] {0, 1, 2, 3}, data.ClassCache.Keys.OrderBy(k => k));
                JArray monsters = (JArray) JObject.Parse(File.ReadAllText(Path.Combine(Application.dataPath, "Resources", "Data", monsterFile + ".json")))["Contents"];
                // The sequences are compared in order, so the cache must keep the file's order of
                // entries as well as their Ids.
                Assert.Equal(monsters.Select(m => (int) m["Id"]), data.MonsterDataCache.Select(m => m.Id));
                Assert.Equal(monsters.Select(m => (string) m["AI"]), data.MonsterDataCache.Select(m => m.AI));
                Assert.Contains(data.MonsterDataCache, m => m.Id == 999);
                Assert.True(data.ItemDataCache.ContainsKey(13));
                Assert.True(data.MainEventCache.ContainsKey(1600));
            }
            finally
            {
                // Restored in finally, so output goes back to the console even when an assertion
                // throws.
                Engine.Out = console;
            }
        }
    }
}
