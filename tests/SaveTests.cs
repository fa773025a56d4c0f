/*
 * Checks that the mode, hard level and equipment unlocks stay in the save across restarts on one
 * data folder, even after a reset to default makes it a new game again. Each restart goes through
 * Restart, which rebuilds the engine on the folder and loads the first scene before the LoadSave
 * singleton is read.
 */
using System.Collections.Generic;
using System.IO;
using Player;
using RensaNix.SyreTia.Data;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.GameFramework.LoadSave;
using RensaNix.SyreTia.GameFramework.Template;
using Stubs;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests
{
    public class SaveTests
    {
        /// <summary>Starts the game on this data folder, as the player does, up to the loaded data.</summary>
        private static LoadSave Restart(string folder)
        {
            Engine.Reset(folder);
            SceneTable.Register();
            SceneManager.LoadScene(SceneTable.FirstScene);
            // Three engine steps run before the singleton is read, so the first scene has loaded.
            Engine.Step(3);
            return SingletonBehaviour<LoadSave>.Instance;
        }

        [Fact]
        public void UnlocksAndModeOutliveANewGameAndARestart()
        {
            // A random name under the temp path gives a fresh, empty folder, so the first restart
            // begins as a new game.
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            LoadSave save = Restart(folder);
            Assert.True(save.IfNewGame());
            save.SetMode(LoadSave.Mode.High, 2);
            save.Unlock.UnlockEquip(1001);
            save.SaveUnlockOnly();
            save.UpdatePlayerInfo(new ArchiveRoleData());
            Assert.False(save.IfNewGame());

            save = Restart(folder);
            Assert.False(save.IfNewGame());
            // The reset brings back the new-game state, yet the checks after the next restart show
            // the mode and unlocks kept.
            save.ResetToDefault();
            Assert.True(save.IfNewGame());

            save = Restart(folder);
            Assert.Equal(LoadSave.Mode.High, save.ReadMode());
            Assert.Equal(2, save.LoadUnlock().HardLevel);
            Assert.True(save.LoadUnlock().IfEquipUnlock(1001));
            Assert.False(save.LoadUnlock().IfEquipUnlock(1002));

            // A save made when there was one class: loaded, its per-class lists grow to every class at once.
            save.Unlock.AbilityCollect = new List<int> {1};
            save.Unlock.PassLayerCounter = new List<PlayerPassCounter> {new PlayerPassCounter()};
            save.SaveUnlockOnly();
            save = Restart(folder);
            // The class count is read after the restart, from the reloaded data.
            int classes = GameManagerEntry.GetManager<DataManager>().ClassCache.Count;
            Assert.Equal(classes, save.LoadUnlock().AbilityCollect.Count);
            Assert.Equal(classes, save.Unlock.PassLayerCounter.Count);
        }
    }
}
