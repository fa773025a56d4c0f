/*
 * Shows a choice window with story text, a background sprite chosen by index, and one button per
 * supplied ActionDesc. The window's child controls are found by path in Awake, and the
 * ControlDayTime manager is fetched in Start. So SetWindowActive must not run before Start, or
 * controlM is still null. Opening calls EnterOther, and each shown button first closes the window
 * and then runs its action. Closing runs the one-shot _cb, strips all button listeners, hides the
 * buttons and calls LeaveOther.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.GameFramework.Template;
using TMPro;
using I2.Loc;
namespace RensaNix.SyreTia.Map
{
    public class LearnUIManager : GameManagerComponent
    {
        /// <summary>
        /// Protected and never assigned here; when set, it is invoked once on close and then
        /// cleared, so it cannot fire twice.
        /// </summary>
        protected EndAction _cb;
        private Image _bg;
        private TextMeshProUGUI _storyText;
        private Transform _chooseCt;
        private List<Button> _buttons;
        /// <summary>
        /// Indexed directly by imageId, so every id passed to SetWindowActive must be within this
        /// list's range.
        /// </summary>
        [SerializeField] public List<Sprite> _imageList;
        private ControlDayTime controlM;
        protected override void Awake()
        {
            base.Awake();
            _buttons = new List<Button>();
            _bg = transform.Find("Cover/Panel/BgText/Bg").GetComponent<Image>();
            _storyText = transform.Find("Cover/Panel/BgText/Mask/Text").GetComponent<TextMeshProUGUI>();
            _chooseCt = transform.Find("Cover/Panel/ChooseContainer");
            // Buttons keep child order, so button i shows actiondescs[i]; all start hidden until a
            // window is opened.
            for (int i = 0; i < _chooseCt.childCount; i++)
            {
                _buttons.Add(_chooseCt.GetChild(i).GetComponent<Button>());
                _buttons[i].gameObject.SetActive(false);
            }
        }
        private void Start()
        {
            controlM = GameManagerEntry.GetManager<ControlDayTime>();
        }
        public void SetWindowActive(string desc, int imageId, List<ActionDesc> actiondescs)
        {
            // An open window ignores further calls, so new options never pile extra listeners onto
            // buttons already in use.
            if (!gameObject.activeSelf)
            {
                controlM.EnterOther();
                _storyText.text = desc;
                _bg.sprite = _imageList[imageId];
                Debug.Log("count: " + _buttons.Count + "count2: "+ actiondescs);
                // There must be no more options than child buttons, or _buttons[i] throws; any
                // surplus buttons stay hidden.
                for (int i = 0; i < actiondescs.Count; i++)
                {
                    Debug.Log(_buttons[i].name + "???"+actiondescs[i].Desc);
                    var act = actiondescs[i].Action;
                    // UnityEvent listeners run in the order added, so the window closes (firing
                    // _cb) before the option's own action runs.
                    _buttons[i].onClick.AddListener(delegate ()
                    {
                        this.SetWindowNative();
                    });
                    // A null action leaves a button that only closes the window.
                    if (act != null)
                        _buttons[i].onClick.AddListener(delegate ()
                        {
                            act.Invoke();
                        });
                    _buttons[i].gameObject.SetActive(true);
                    _buttons[i].transform.GetChild(0).GetComponent<TextMeshProUGUI>().text = actiondescs[i].Desc;
                }
                gameObject.SetActive(true);
            }
        }
        public void SetWindowNative()
        {
            if (gameObject.activeSelf)
            {
                if (_cb != null)
                {
                    _cb();
                    _cb = null;
                }
                // Resets every child button, not only those shown, so the next opening starts from
                // hidden, listener-free buttons.
                for (int i = 0; i < _chooseCt.childCount; i++)
                {
                    _buttons[i].onClick.RemoveAllListeners();
                    _buttons[i].gameObject.SetActive(false);
                }
                // Balances the EnterOther call made when the window opened.
                controlM.LeaveOther();
                gameObject.SetActive(false);
            }
        }
    }


    /// <summary>
    /// Pairs a button label with the optional callback run when that button is clicked.
    /// </summary>
    public class ActionDesc
    {
        public EndAction Action;
        public string Desc;
        public ActionDesc(EndAction act, string desc)
        {
            this.Action = act;
            this.Desc = desc;
        }
    }
}
