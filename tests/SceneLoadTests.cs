using System.IO;
using Player;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.GameFramework.Res;
using RensaNix.SyreTia.GameFramework.Template;
using RensaNix.SyreTia.Load;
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
            SceneManager.LoadScene(SceneTable.FirstScene);
            Engine.Step();
            Assert.Null(GameManagerEntry.GetManager<ResourcesManager>());

            AnimationHelper helper = SingletonBehaviour<AnimationHelper>.Instance;
            SingletonBehaviour<LoadManager>.Instance.Load("Battle");
            Engine.Step(3);

            Assert.Equal("Battle", SceneManager.GetActiveScene().name);
            Assert.NotNull(GameManagerEntry.GetManager<ResourcesManager>());
            Assert.True(helper);
            Assert.Same(helper, SingletonBehaviour<AnimationHelper>.Instance);
            Assert.Empty(Engine.Exceptions);
        }
    }
}
