/*
 * A pooled yes/no panel tagged by Myindex. A click plays an animation on layer 1 and copies the
 * yes or no handlers into NowButton. SetWindowNative takes a snapshot of NowButton and Myindex and
 * resets the events, the no button and the index. It then returns the object to its pool and only
 * after that calls the snapshot with the index. MoveTo tweens the panel and turns the particle
 * start rotation toward the direction of travel.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using TMPro;

namespace RensaNix.SyreTia.Map
{
    public class SelectUIPrefab : MonoBehaviour
    {
        /// <summary>
        /// Holds the delegate copied at the last click. Delegates are immutable, so later
        /// subscriptions to the yes or no events do not reach it.
        /// </summary>
        public event Action<int> NowButton;
        public event Action<int> ClickYesButton;
        public event Action<int> ClickNoButton;

        private Animator _anim;
        public int Myindex;

        // 选择界面的元素
        private Button _yesButton;
        private Button _noButton;
        private TextMeshProUGUI _info;
        private ParticleSystem _light;

        void Awake()
        {
            _anim = transform.Find("SelectPanel").GetComponent<Animator>();
            _info = transform.Find("SelectPanel/Info/Info").GetComponent<TextMeshProUGUI>();
            _yesButton = transform.Find("SelectPanel/Yes/Yes").GetComponent<Button>();
            _noButton = transform.Find("SelectPanel/No/No").GetComponent<Button>();

            _light = transform.Find("SelectPanel/light2/light3").GetComponent<ParticleSystem>();

            _yesButton.onClick.AddListener(() =>
            {
                _anim.Play("lu_select_yes", 1);
                // Copies the handlers rather than calling them, so they run at close. A second
                // click replaces the first choice.
                NowButton = ClickYesButton;
            });

            _noButton.onClick.AddListener(() =>
            {
                _anim.Play("lu_select_no", 1);
                NowButton = ClickNoButton;
            });
        }

        // 打开和关闭是否选择按钮
        public void EnableButtons(bool enable)
        {
            _yesButton.interactable = enable;
        }

        // 使关闭按钮变为无法点击
        public void UninteractableNoButton()
        {
            _noButton.interactable = false;
        }

        /// <summary>
        /// 打开选择页面的方法
        /// </summary>
        /// <param name="info">显示的方法</param>
        public void SetInfo(string info)
        {
            // At player level -1 the no option can't be clicked; SetWindowNative makes it
            // clickable again.
            if(GameDef.Get.Player.Level == -1)
            {
                _noButton.interactable = false;
            }

            _info.text = info;
        }

        // 动画移动
        public void MoveTo(Vector3 pos)
        {
            // Points from the target back to the current position.
            Vector3 offset = transform.position - pos;

            // Uses offset as the up vector, so the Euler z angle is offset's roll about the
            // panel's forward axis.
            Quaternion newRotation = Quaternion.LookRotation(transform.forward, offset);
            Vector3 targetAngle = newRotation.eulerAngles;
            // 一个特殊的旋转
            ParticleSystem.MainModule main = _light.main;
            // startRotation is in radians; for example, z = 0 gives -90° ≈ -1.571 rad.
            main.startRotation = (-90f - targetAngle.z) * Mathf.Deg2Rad;
            // Tweens position to pos over 0.5 seconds and returns at once without waiting.
            DOTween.To(() => transform.position, x => transform.position = x, pos, 0.5f);
        }

        /// <summary>
        /// 关闭按钮的方法
        /// </summary>
        public void SetWindowNative(int i)
        {
            if (gameObject.activeSelf == true)
            {
                // Taken as a snapshot because the resets below clear NowButton and Myindex.
                Action<int> nowButton = NowButton;
                int index = Myindex;
                NowButton = null;

                ClickYesButton = null;
                ClickNoButton = null;
                // 恢复no按键可被选中
                _noButton.interactable = true;
                Myindex = 0;

                gameObject.GetComponent<PooledObject>().pool.ReturnObject(this.gameObject);

                if (nowButton != null)
                {
                    // The index captured before the reset is passed, so handlers see the index
                    // set by the caller.
                    nowButton(index);
                }
            }
        }
    }
}
