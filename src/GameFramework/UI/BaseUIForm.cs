/*
 * Base for UI panels whose visibility is the GameObject's own active flag, with objects outside
 * its hierarchy shown and hidden alongside it and hooks for enter, exit and refresh.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace RensaNix.SyreTia.GameFramework.UI
{
    /*
     * 两种操作方式
     * 1. Form.Hide(false)
     * 2. Form.gameObject.SetActive(false)
     */
    public abstract class BaseUIForm : MonoBehaviour
    {
        protected List<GameObject> _outsideContents = new List<GameObject>();

        /// <summary>
        /// 在Awake后调用，在Awake做的事：设置为单例(如果有必要).
        /// </summary>
        public virtual void Init() { }

        /// <summary>
        /// Uses activeSelf, so a form under an inactive parent still reports visible.
        /// </summary>
        public bool IsVisible()
        {
            return gameObject.activeSelf;
        }

        public void Toggle()
        {
            if (IsVisible())
            {
                Hide();
            }
            else
            {
                Show();
            }
        }

        /// <summary>
        /// Does nothing if already active; otherwise the outside contents, then the form, are
        /// activated before OnEnter and OnRefresh run.
        /// </summary>
        public virtual void Show()
        {
            if (!gameObject.activeSelf)
            {
                _outsideContents.ForEach((GameObject content) =>
                {
                    content.SetActive(true);
                });
                gameObject.SetActive(true);
                OnEnter();

                OnRefresh();
            }
        }

        /// <summary>
        /// force runs the hide and OnExit even when already inactive; calling SetActive(false)
        /// directly skips both the outside contents and OnExit.
        /// </summary>
        public virtual void Hide(bool force = false)
        {
            if (gameObject.activeSelf || force)
            {
                _outsideContents.ForEach((GameObject content) =>
                {
                    content.SetActive(false);
                });
                gameObject.SetActive(false);
                OnExit();
            }
        }

        public void Refresh()
        {
            OnRefresh();
        }

        protected virtual void OnRefresh()
        {
        }

        protected virtual void OnEnter()
        {
        }

        protected virtual void OnExit()
        {
        }

    }
}
