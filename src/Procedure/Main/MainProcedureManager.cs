/*
 * Starts the main procedure state machine only once a scene named Battle is loaded. Start scans
 * every loaded scene, and if Battle is present the FSMOwner cached in Awake starts at once. If it
 * is absent, Start subscribes to sceneLoaded and requests an additive load of Battle.
 * OnSceneLoaded then starts the FSM when Battle arrives.
 */
using NodeCanvas.StateMachines;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.GameFramework.Template;
using RensaNix.SyreTia.Load;

namespace RensaNix.SyreTia.Procedure.Main
{
    public class MainProcedureManager:GameManagerComponent
    {
        private FSMOwner _procedureOwner;

        public FSMOwner ProcedureOwner
        {
            get { return _procedureOwner; }
        }

        protected override void Awake()
        {
            base.Awake();
            _procedureOwner = GetComponent<FSMOwner>();
        }

        private void Start()
        {
            bool isOpenBattle = false;
            var sceneCount = SceneManager.sceneCount;
            for (int sceneIndex = 0; sceneIndex < sceneCount; sceneIndex++)
            {
                if(SceneManager.GetSceneAt(sceneIndex).name =="Battle")
                {
                    isOpenBattle = true;
                    break;
                }
            }

            if (isOpenBattle)
            {
                _procedureOwner.StartBehaviour();
            }
            else
            {
                // The handler is subscribed before the load is requested, so it is in place when
                // Battle's sceneLoaded event fires.
                SceneManager.sceneLoaded += OnSceneLoaded;
                SingletonBehaviour<LoadManager>.Instance.LoadAdditive("Battle");
            }
        }

        private void OnSceneLoaded(Scene scene, LoadSceneMode loadSceneMode)
        {
            if (scene.name == "Battle")
            {
                // The handler unsubscribes before starting, so later scene loads, even of another
                // Battle scene, do not start the FSM again.
                SceneManager.sceneLoaded -= OnSceneLoaded;
                _procedureOwner.StartBehaviour();
            }
        }
    }
}
