/*
 * Shows a yes/no confirmation window with an info text, placed on screen through the ItemTip
 * canvas. A button click only fires an Animator trigger and records the choice in _yes.
 * Subscribers hear of it later, when Close runs: Close raises either ClickYesButton or
 * ClickNoButton by that flag, then clears both events and the flag. So each showing needs its
 * subscriptions attached before Close.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

namespace RensaNix.SyreTia.Map
{
    public class SelectUIManager : MonoBehaviour
    {
        /// <summary>
        /// 委托函数指针
        /// </summary>
        public delegate void ButtonDelegate();
        /// <summary>
        /// Raised only from Close and cleared there right after, so a handler fires at most once
        /// per showing.
        /// </summary>
        public event ButtonDelegate ClickYesButton;
        public event ButtonDelegate ClickNoButton;

        // 选择界面的元素
        private Button _yesButton;
        private Button _noButton;
        private TextMeshProUGUI _info;

        private Animator _anim;

        /// <summary>
        /// The last choice made. If the window is closed with no click it stays false, and Close
        /// then raises ClickNoButton.
        /// </summary>
        private bool _yes = false;
        private ItemTipUIManager _itemUIM;

        void Awake()
        {
            Debug.Log("#SelectUI# SelectUIAwake");

            // ItemTip must be a sibling under the same parent, or Find returns null and
            // GetComponent throws.
            _itemUIM = transform.parent.Find("ItemTip").GetComponent<ItemTipUIManager>();
            _info = transform.Find("Info").GetComponent<TextMeshProUGUI>();
            _yesButton = transform.Find("Buttons/Yes").GetComponent<Button>();
            _noButton = transform.Find("Buttons/No").GetComponent<Button>();
            _anim = transform.GetComponent<Animator>();

            _yes = false;

            // Raises no event here; the choice is only stored until Close reads it.
            _yesButton.onClick.AddListener(() =>
            {
                _anim.SetTrigger("Yes");
                _yes = true;
            });

            _noButton.onClick.AddListener(() =>
            {
                _anim.SetTrigger("No");
                _yes = false;
            });
        }

        // 不再显示不选的按钮
        public void SetNoNative()
        {
            _noButton.gameObject.SetActive(false);
        }

        /// <summary>
        /// 打开选择页面的方法
        /// </summary>
        /// <param name="info">选择内容信息</param>
        /// <param name="build">是否为造物</param>
        public void SetWindowActive(string info, bool build = true)
        {
            // A call while the window is already open is ignored, so the first call's text and
            // position stay.
            if (gameObject.activeSelf == false)
            {
                _info.text = info;
                // build false picks BuildNotSelectPos; true, the default, picks BuildSelectPos.
                transform.position = GameDef.SetScreenPos(_itemUIM.CanvasIns, 
                    !build ? GameDef.Get.BuildNotSelectPos : GameDef.Get.BuildSelectPos);
                gameObject.SetActive(true);
            }
        }

        public void Close()
        {
            if(gameObject.activeSelf == true)
            {
                // 恢复SetNoNative隐藏的按钮
                _noButton.gameObject.SetActive(true);

                // If the event for the recorded choice has no subscriber, nothing is raised, even
                // when the other event has one.
                if (ClickYesButton != null && _yes)
                {
                    ClickYesButton();
                }
                else if (ClickNoButton != null && !_yes)
                {
                    ClickNoButton();
                }
                // Cleared after raising, so handlers added inside the callback are dropped too.
                ClickYesButton = null;
                ClickNoButton = null;
                _yes = false;
                gameObject.SetActive(false);
            }

        }
    }
}
