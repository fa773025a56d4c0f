using System.IO;
using Player;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.Data;
using RensaNix.SyreTia.GameFramework.Template;
using RensaNix.SyreTia.Load;
using RensaNix.SyreTia.MainMenu;
using Stubs;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests
{
    public class SceneLoadTests
    {
        [Fact]
        public void LoadedSceneRegistersItsManagersAndKeepsSingletons()
        {
            Engine.Reset(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));
            SceneTable.Register();
            Assert.Null(GameManagerEntry.GetManager<MainMenuManager>());

            AnimationHelper helper = SingletonBehaviour<AnimationHelper>.Instance;
            SingletonBehaviour<LoadManager>.Instance.Load(SceneTable.FirstScene);
            Engine.Step(3);

            Assert.Equal("Start", SceneManager.GetActiveScene().name);
            Assert.NotNull(GameManagerEntry.GetManager<MainMenuManager>());
            Assert.NotNull(GameManagerEntry.GetManager<DataManager>());
            Assert.True(helper);
            Assert.Same(helper, SingletonBehaviour<AnimationHelper>.Instance);
            Assert.Empty(Engine.Exceptions);
        }
    }
}
