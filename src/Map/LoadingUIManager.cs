/*
 * Runs a full-screen loading panel with three parts. SetWindowActive shows it at full opacity with
 * an animated loading label and sets the loading flag. ChangeText runs on every player level
 * change and replaces the label with chapter, death count and a random story line. SetWindowNative
 * clears the flag at once and fades all three elements over two seconds. The object is deactivated
 * only when the panel's fade completes. Both show and hide kill a running fade first, so an old
 * tween cannot hide a reopened panel.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.GameFramework.LoadSave;
using RensaNix.SyreTia.GameFramework.Template;
using TMPro;
using DG.Tweening;
using I2.Loc;
namespace RensaNix.SyreTia.Map
{
    public class LoadingUIManager : GameManagerComponent
    {
        private Transform _panel;
        private TextMeshProUGUI _deadTimes;
        private TextMeshProUGUI _goddessText;
        private Player playerM;
        /// <summary>
        /// True from Awake onward, so IfLoading reports loading until the first SetWindowNative.
        /// </summary>
        private bool _bLoading;
        private Sequence _mySequence;

        protected override void Awake()
        {
            base.Awake();
            _panel = transform.Find("Panel");
            _deadTimes = transform.Find("Panel/Text").GetComponent<TextMeshProUGUI>();
            _goddessText = transform.Find("Panel/Text (1)").GetComponent<TextMeshProUGUI>();
            _bLoading = true;
        }
        private void Start()
        {
            playerM = GameDef.Get.Player;
            // Subscribed in Start, so level changes raised before Start leave the text unchanged.
            playerM.OnLevelChange += _ =>
            {
                ChangeText();
            };
        }
        public bool IfLoading() => _bLoading;
        public void ChangeText()
        {
            // Level is shown one-based: level 2 gives "3", and level -1 gives "0", which is
            // replaced by the first-time string.
            string tmpChapter = (playerM.Level + 1).ToString();
            if (tmpChapter == "0")
                tmpChapter = ScriptLocalization.Data_MapInScript_LoadingUIManager.LoadingFirstTime;
            // Death count is likewise shown one-based: 0 deaths displays "1".
            string tmpChapterDead = (GameDef.Get.DeadTimes + 1).ToString();
            string[] backStorys = new string[] { ScriptLocalization.Data_MapInScript_LoadingUIManager.LoadingStart_0 , ScriptLocalization.Data_MapInScript_LoadingUIManager.LoadingStart_1 , ScriptLocalization.Data_MapInScript_LoadingUIManager.LoadingStart_2 , ScriptLocalization.Data_MapInScript_LoadingUIManager.LoadingStart_3, ScriptLocalization.Data_MapInScript_LoadingUIManager.LoadingStart_4 };
            var tmpFormat = ScriptLocalization.Data_MapInScript_LoadingUIManager.LoadingFormat;
            var tmpFormat2 = ScriptLocalization.Data_MapInScript_LoadingUIManager.LoadingAdd;
            // Random.Range with int bounds excludes the maximum, so the index is 0 to 4 and each
            // story line can be picked.
            var tmpStory = backStorys[UnityEngine.Random.Range(0, backStorys.Length)];
            // Chapter, death count and story fill the format's arguments 0, 1 and 2 in that order.
            string result = string.Format(tmpFormat, tmpChapter, tmpChapterDead, tmpStory);
            // In endless mode, the world round becomes argument 0 and the whole built text
            // argument 1 of the wrapping format.
            if (LoadSave.Instance.Unlock.Cmode == (int)Mode.Endless)
                result = string.Format(tmpFormat2, LoadSave.Instance.Unlock.EndlessUpNewIns.GetWorldRound(), result);
            Debug.Log($"#LoadingUI# format: {ScriptLocalization.Data_MapInScript_LoadingUIManager.LoadingFormat}\ncontent: {tmpStory}\nresult{result}");
            _deadTimes.text = result;
        }
        public void SetWindowActive()
        {
            if (!gameObject.activeSelf)
            {
                // Stops a fade still running from SetWindowNative, so its completion callback
                // cannot deactivate the panel just reopened.
                if (_mySequence != null && _mySequence.IsPlaying())
                    _mySequence.Kill();
                _bLoading = true;
                // Alpha is forced back to 1 because the last fade left all three elements
                // transparent.
                var tmpColor = _deadTimes.color;
                _deadTimes.color = new Color(tmpColor.r, tmpColor.g, tmpColor.b, 1);
                tmpColor = _panel.GetComponent<Image>().color;
                _panel.GetComponent<Image>().color = new Color(tmpColor.r, tmpColor.g, tmpColor.b, 1);
                tmpColor = _goddessText.color;
                _goddessText.color = new Color(tmpColor.r, tmpColor.g, tmpColor.b, 1);
                gameObject.SetActive(true);
                // The animator runs only while loading; SetWindowNative turns it off before
                // fading.
                _deadTimes.GetComponent<Animator>().enabled = true;
                _deadTimes.text = ScriptLocalization.UI_Map.Loading;
            }
        }
        /// <summary>
        /// Has no active check, so it always clears the flag and restarts the fade.
        /// </summary>
        public void SetWindowNative()
        {
            _bLoading = false;
            _deadTimes.GetComponent<Animator>().enabled = false;
            if (_mySequence != null && _mySequence.IsPlaying())
                _mySequence.Kill();
            _mySequence = DOTween.Sequence();
            // Join starts all three two-second fades together, so they finish at the same time.
            _mySequence.Join(_deadTimes.DOFade(0, 2));
            _mySequence.Join(_goddessText.DOFade(0, 2));
            // Only the panel fade carries the completion callback, so deactivation happens once,
            // when the panel reaches zero alpha.
            _mySequence.Join(_panel.GetComponent<Image>().DOFade(0, 2).OnComplete(delegate ()
            {
                gameObject.SetActive(false);
            }));
        }
    }
}
