using System.IO;
using Player;
using RensaNix.SyreTia.Data;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.GameFramework.LoadSave;
using RensaNix.SyreTia.GameFramework.Template;
using RensaNix.SyreTia.MainMenu;
using Stubs;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class MainMenuTests
    {
        /// <summary>Starts the game on this data folder as the player does, and runs it past the store's login.</summary>
        private static void Boot(string folder)
        {
            Engine.Reset(folder);
            SceneTable.Register();
            SceneManager.LoadScene(SceneTable.FirstScene);
            new Commands(TextWriter.Null).Run("wait 2");
        }

        private static bool ContinueEnabled()
        {
            return Engine.Find("Canvas/MainMenu/ButtonContinue").GetComponent<Button>().interactable;
        }

        [Fact]
        public void BootReachesTheMainMenuWithContinueOnlyAfterASave()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Boot(folder);
            Assert.True(GameManagerEntry.GetManager<MainMenuUIFormManager>().ContainUIForm(MainMenuConsts.UIFormName.MainMenu));
            Assert.Contains("_textVersion : TextMeshProUGUI(text \"1.0.0\")", Commands.Dump("Canvas/MainMenu"));
            Assert.False(ContinueEnabled());

            SingletonBehaviour<LoadSave>.Instance.UpdatePlayerInfo(new ArchiveRoleData());
            Boot(folder);
            Assert.True(ContinueEnabled());
            Assert.Empty(Engine.Exceptions);
        }
    }
}
