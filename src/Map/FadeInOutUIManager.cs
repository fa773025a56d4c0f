/*
 * Pops up short icon-and-text notices under the Layout child. SetWindowActive starts a coroutine
 * that waits the given delay, takes an object from the SimpleObjectPool found under
 * UI/FadeInOutTipsPool, parents it to Layout, and fills in its image and text. Requests are
 * refused while Layout already holds more than ChildMax children.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using RensaNix.SyreTia.GameFramework.Base;

namespace RensaNix.SyreTia.Map
{
    /// <summary>
    /// 通关页面管理器
    /// </summary>
    public class FadeInOutUIManager : GameManagerComponent
    {
        /// <summary>
        /// 子节点最大数量
        /// </summary>
        public const int ChildMax = 6;
        /// <summary>
        /// 回调
        /// </summary>
        private EndAction _callbackFct = null;
        /// <summary>
        /// 布局
        /// </summary>
        private Transform _layout = null;
        /// <summary>
        /// 对象池
        /// </summary>
        private GameObject _tipPool = null;

        /// <summary>
        /// 重写父类方法
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            _layout = transform.Find("Layout");
            // Needs a scene object at UI/FadeInOutTipsPool whose first child carries the
            // SimpleObjectPool; otherwise this line or the later GetComponent fails.
            this._tipPool = GameObject.Find("UI/FadeInOutTipsPool").transform.GetChild(0).gameObject;
        }

        /// <param name="func">完成回调</param>
        /// <param name="image">道具图片</param>
        /// <param name="text">文字</param>
        public void SetWindowActive(EndAction func, Sprite image, string text, float delay)
        {
            // The count is checked when the request is made, not when the tip appears after the
            // delay. With exactly 6 children the check passes, so a seventh tip can be added.
            if (this._layout.childCount > ChildMax)
            {
                return;
            }
            StartCoroutine(this.CreateTip(image, text, delay));
        }
        #region CORE
        /// <summary>
        /// 创建弹出提示
        /// </summary>
        /// <returns></returns>
        private System.Collections.IEnumerator CreateTip(Sprite image, string text, float delay)
        {
            yield return new WaitForSeconds(delay);
            GameObject tip = this._tipPool.GetComponent<SimpleObjectPool>().GetObject(Vector3.zero);
            // Local position and scale are reset after reparenting so the tip sits at the layout's
            // origin at unit size.
            tip.transform.SetParent(this._layout);
            tip.transform.localPosition = new Vector3(0, 0, 0);
            tip.transform.localScale = new Vector3(1, 1, 1);
            // The pooled prefab must contain Bg/ImageBg/Image and Bg/Text.
            tip.transform.Find("Bg/ImageBg/Image").GetComponent<Image>().sprite = image;
            tip.transform.Find("Bg/Text").GetComponent<TextMeshProUGUI>().text = text;
        }
        #endregion
    }
}
