/*
 * Shows short dialogue lines over the map when the player starves, is wounded or is about to get a
 * treasure. SetWindowActive centers the camera on the player, ends any running dialogue, queues
 * the given lines and shows the first. Update then advances on a fresh touch outside the UI, or
 * every Interval seconds. When the queue runs dry, FinishDialog runs the stored callback once,
 * drops the lines and either plays the Close trigger or hides the object at once.
 */
using RensaNix.SyreTia.GameFramework;
using RensaNix.SyreTia.GameFramework.Base;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using System;
using I2.Loc;
using DG.Tweening;

namespace RensaNix.SyreTia.Map
{
    [Serializable]
    public class DialogueNew
    {
        /// <summary>
        /// Lines in display order; FinishDialog sets this to null once a dialogue ends.
        /// </summary>
        public string[] sentences;
    }

    /// <summary>
    /// 对话界面
    /// </summary>
    public class DialogUIManager : GameManagerComponent
    {
        /// <summary>
        /// 当前句子显示的文本框
        /// </summary>
        private TextMeshProUGUI _sentence;
        /// <summary>
        /// 句子队列
        /// </summary>
        private Queue<string> _sentences;
        /// <summary>
        /// 当前的对话框
        /// </summary>
        private DialogueNew _nowDialogue;
        /// <summary>
        /// 当前的句子下标
        /// </summary>
        private int _curIndex;
        /// <summary>
        /// 对话界面的动画
        /// </summary>
        private Animator _textAnim;
        /// <summary>
        /// 用于移动相机
        /// </summary>
        private MovingCamera _camera;
        private Player _player;
        /// <summary>
        /// 当前显示的句子
        /// </summary>
        private string sentence;

        protected override void Awake()
        {
            _sentence = transform.Find("Text").GetComponent<TextMeshProUGUI>();
            _textAnim = GetComponent<Animator>();
            base.Awake();
        }

        private void Start()
        {
            _camera = GameDef.Get.Camera;
            _player = GameDef.Get.Player;
            // Starve and wound messages carry no callback, while the treasure event's callback is
            // held and invoked when its dialogue finishes.
            _player.BeStarveAction += _ => SetWindowActive(null, ScriptLocalization.Data_MapInScript_Player.PlayerStarve);
            _player.BeWoundedAction += _ => SetWindowActive(null, ScriptLocalization.Data_MapInScript_Player.PlayerStay);
            _player.BeforeGetATreasureAction += cb => SetWindowActive(cb, ScriptLocalization.Data_MapInScript_Player.PlayerGetATreasure);
        }

        //间隔秒数
        public int Interval = 2;
        //下一次触发是秒数
        public int NextUpdate = 2;

        void Update()
        {
            // Update runs only while the window is active. A touch advances without moving
            // NextUpdate, so a timed advance can follow soon after: with NextUpdate 10, a tap at
            // 9.5 s is followed by another advance at 10 s.
            if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began && EventSystem.current.IsPointerOverGameObject() == false)
            {
                DisplayNextSentence();
            }
            else if (Time.time >= NextUpdate)
            {
                // Flooring keeps NextUpdate whole: at 7.3 s with Interval 2, the next advance is
                // due at 9 s.
                NextUpdate = Mathf.FloorToInt(Time.time) + Interval;
                DisplayNextSentence();
            }
        }

        /// <summary>
        /// Holds one pending callback at a time, because assignment replaces any earlier
        /// subscriber.
        /// </summary>
        protected event System.Action _cb;

        /// <summary>
        /// 开始对话
        /// </summary>
        private void StartDialog()
        {
            _sentences = new Queue<string>();
            _sentences.Clear();

            foreach (var sentence in _nowDialogue.sentences)
            {
                _sentences.Enqueue(sentence);
            }
            DisplayNextSentence();
        }

        /// <summary>
        /// 完成对话
        /// </summary>
        /// <param name="anim">是否动画隐藏</param>
        public void FinishDialog(bool anim)
        {
            if (_cb != null)
            {
                _cb();
                _cb = null;
            }
            if (_nowDialogue != null)
            {
                _nowDialogue.sentences = null;
            }
            if (anim)
            {
                SetCloseAnim();
            }
            else
            {
                SetWindowNative();
            }
        }

        /// <summary>
        /// 展示下一句话
        /// </summary>
        public void DisplayNextSentence()
        {
            // While the window stays active after the last line, every Update tick lands here
            // again. The callback was cleared on the first pass, so only the Close trigger
            // repeats.
            if (_sentences == null || _sentences.Count == 0)
            {
                //隐藏
                FinishDialog(true);
                return;
            }

            sentence = _sentences.Dequeue();

            _sentence.text = sentence;
        }

        /// <summary>
        /// 设置该界面的显示
        /// </summary>
        /// <param name="func">回调函数，在对话结束时调用</param>
        /// <param name="dialog">先显示该对话框中的内容，再显示其它的对话</param>
        public void SetWindowActive(Action func, params string[] dialog)
        {
            _camera.MoveTo(_player.gameObject.transform.position);
            //当对话框显示,立刻隐藏对话
            if (gameObject.activeSelf)
            {
                // A dialogue already showing is ended without animation, and its own callback runs
                // before the new one is stored.
                FinishDialog(false);
            }

            if (func != null)
            {
                _cb = func;
            }

            //当没有需要显示的对话时，直接返回
            if (dialog == null || dialog.Length == 0 || string.IsNullOrEmpty(dialog[0]))
            {
                // With no lines, the callback just stored runs at once and the window hides.
                FinishDialog(false);
                return;
            }

            if (dialog.Length > 0)
            {
                _nowDialogue = new DialogueNew
                {
                    sentences = dialog,
                };
            }
            else
            {
                FinishDialog(false);
                return;
            }

            //立刻显示该对话
            if (!gameObject.activeSelf)
            {
                // The branch above has already hidden any running dialogue, so this runs on every
                // start, even when one dialogue replaces another. Each start resets the scale to
                // zero and gives a full Interval before the first timed advance.
                transform.localScale = new Vector3(0, 0, 0);
                NextUpdate = Mathf.FloorToInt(Time.time) + Interval;
                gameObject.SetActive(true);
            }
            StartDialog();
        }

        /// <summary>
        /// 设置动画关闭，其它的不变
        /// </summary>
        public void SetCloseAnim()
        {
            // This leaves the object active; only the animator trigger is set here.
            _textAnim.SetTrigger("Close");
        }

        /// <summary>
        /// 设置原本界面的隐藏
        /// </summary>
        public void SetWindowNative()
        {
            gameObject.SetActive(false);
        }
    }
}
