/* 
 * file: LoadManager.cs
 * utf-8
 * 
 * 加载器.
 * 
 */
using UnityEngine.SceneManagement;
using System.Collections;
using RensaNix.SyreTia.GameFramework.Template;
using UnityEngine;

namespace RensaNix.SyreTia.Load
{
    /// <summary>
    /// 加载管理器. 提供LoadScene和AddScene两种方法.
    /// </summary>
    public class LoadManager : SingletonBehaviour<LoadManager>
    {
        public LoadManager() { ; }

        /// <summary>
        /// Starts the load as a coroutine on this object and returns at once, so the scene is
        /// replaced frames later; the manager persists because SingletonBehaviour marks it
        /// DontDestroyOnLoad.
        /// </summary>
        public void Load(string sceneName)
        {
            StartCoroutine(LoadNewScene(sceneName));
        }

        IEnumerator LoadNewScene(string sceneName)
        {
            // Waits one frame before starting, then polls isDone each frame so the start and end
            // times can be logged.
            yield return null;
            Debug.Log("#Time# Start" + sceneName + Time.time);
            AsyncOperation async = SceneManager.LoadSceneAsync(sceneName);
            while (!async.isDone)
            {
                yield return null;
            }
            Debug.Log("#Time# End" + sceneName + Time.time);
        }

        public void LoadAdditive(string sceneName)
        {
            // Unlike Load, the start time is logged before the one-frame wait, so the logged span
            // includes that frame.
            Debug.Log("#Time# Start" + sceneName + Time.time);
            StartCoroutine(LoadNewSceneAdditive(sceneName));
        }

        IEnumerator LoadNewSceneAdditive(string sceneName)
        {
            yield return null;
            AsyncOperation async = SceneManager.LoadSceneAsync(sceneName, LoadSceneMode.Additive);
            while (!async.isDone)
            {
                yield return null;
            }
            Debug.Log("#Time# End" + sceneName + Time.time);
        }
    }
}
