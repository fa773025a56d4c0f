/*
 * Manages the achievement collection panel. Showing it activates the GameObject and then runs
 * Init, which empties the scroll content; hiding it only deactivates it. The content Transform is
 * looked up on the first Init call and reused after that.
 */
using UnityEngine;
using RensaNix.SyreTia.GameFramework.Base;

namespace RensaNix.SyreTia.Map
{
    /// <summary>
    /// 成就收集面板
    /// </summary>
    public class AchieveCollectUIManager : GameManagerComponent
    {
        public GameObject AcPrefab;

        /// <summary>
        /// Set on the first Init so the Find of the content container runs only once.
        /// </summary>
        private bool _bInit;
        private Transform _acContainer;

        protected override void Awake()
        {
            base.Awake();
        }
        public void Init()
        {
            if (!_bInit)
            {
                _bInit = true;
                _acContainer = transform.Find("Bg/Scroll View/Viewport/Content");
            }
            // Destroys every entry left under the content container, so each time the panel opens
            // it starts from an empty list.
            for (int i = _acContainer.childCount - 1; i >= 0; i--)
            {
                Destroy(_acContainer.GetChild(i).gameObject);
            }
        }
        /// <summary>
        /// 设置窗口打开
        /// </summary>
        public void SetWindowActive()
        {
            if (!gameObject.activeSelf)
            {
                gameObject.SetActive(true);
            }
            Init();

        }
        /// <summary>
        /// 设置窗口关闭
        /// </summary>
        public void SetWindowNative()
        {
            if (gameObject.activeSelf)
            {
                gameObject.SetActive(false);
            }
        }
    }
}
