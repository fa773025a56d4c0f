// Stand-in for UnityEngine.SceneManagement, written from the game's use: scenes load on the next frame, their
// objects come from the player's scene table (Stubs.Engine.Scenes), and sceneLoaded is raised once they are awake.
using Stubs;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single = 0,
        Additive = 1,
    }

    public struct Scene
    {
        internal readonly SceneData data;

        internal Scene(SceneData data)
        {
            this.data = data;
        }

        public string name
        {
            get { return data?.name; }
        }
    }

    public static class SceneManager
    {
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static event UnityAction<Scene> sceneUnloaded;

        public static int sceneCount
        {
            get { return Engine.loadedScenes.Count; }
        }

        public static Scene GetSceneAt(int index)
        {
            return new Scene(Engine.loadedScenes[index]);
        }

        public static Scene GetActiveScene()
        {
            return new Scene(Engine.activeScene);
        }

        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            LoadSceneAsync(sceneName, mode);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            if (!Engine.Scenes.ContainsKey(sceneName))
            {
                Debug.LogError($"Scene '{sceneName}' couldn't be loaded because it has not been added to the build settings.");
                return null;
            }
            var operation = new AsyncOperation();
            Engine.pendingLoads.Add((sceneName, mode, operation));
            return operation;
        }

        internal static void RaiseSceneLoaded(Scene scene, LoadSceneMode mode)
        {
            sceneLoaded?.Invoke(scene, mode);
        }

        internal static void RaiseSceneUnloaded(Scene scene)
        {
            sceneUnloaded?.Invoke(scene);
        }

        internal static void ClearListeners()
        {
            sceneLoaded = null;
            sceneUnloaded = null;
        }
    }
}
