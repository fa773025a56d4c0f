/*
 * The reward choice screen. Open darkens and blurs BattleCamera through two post-processing
 * components and then shows the page; HideTransition tweens them back to the saved values. In
 * Awake, each item's OnClickStart disables all items, fades the camera back, and plays "Disappear"
 * on the close button, the info text and every other item. OnClickEnd routes to SelectRewardItem,
 * which reports the index to RewardManager and hides the page. SetRewards must come before the
 * Show that activates the page, because UpdateRewardsUI reads that list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Colorful;
using DG.Tweening;
using Sirenix.OdinInspector;
using Sirenix.Utilities;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.Map.Battle.Item;
using RensaNix.SyreTia.Utility;

namespace RensaNix.SyreTia.UI
{
    public class UIRewardPage : MonoBehaviour
    {
        protected const float _CameraAnimationFadeIn = 1;
        protected const float _CameraAnimationFadeOut = 1;
        /// <summary>
        /// Brightness and blur amount the camera is tweened to on Open.
        /// </summary>
        private const float POST_PROCESSING_BRIGHTNESS = -30f;
        private const float POST_PROCESSING_GAUSSIAN = 1f;
        public Camera BattleCamera;
        private UIRewardItem[] _uiRewardItems;
        private Button _buttonClose;
        private TextMeshProUGUI _textInfo;
        public Action OnHide;
        private IReadOnlyList<RewardEntity> _rewardEntities;
        private RewardManager _rewardManager;
        private float _brightnessStart;
        private float _gaussianBlurStart;
        /// <summary>
        /// Set from the first Open until HideTransition's blur tween completes. A second Open then
        /// keeps the original values: a start brightness of 0 stays saved even if the second Open
        /// happens at -15.
        /// </summary>
        private bool _startSaved;

        private void Awake()
        {
            _uiRewardItems = GetComponentsInChildren<UIRewardItem>();
            // close animation setup
            _uiRewardItems.ForEach(item => item.OnClickStart =
                (index) =>
                {
                    SetItemsInteractive(false);
                    HideTransition();
                    _buttonClose.GetComponent<Animator>().Play("Disappear");
                    _textInfo.GetComponent<Animator>().Play("Disappear");
                    _uiRewardItems
                        .Where(rewardItem => rewardItem.Index != index)
                        .ForEach(ui => ui.PlayAnimation("Disappear"));
                });
            
            _uiRewardItems.ForEach(item => item.OnClickEnd = SelectRewardItem);

            // The click lambdas above read _buttonClose and _textInfo only when invoked, so
            // assigning them after wiring works.
            _buttonClose = transform.RecursiveFind("ButtonClose").GetComponent<Button>();
            _buttonClose.onClick.AddListener(Close);
            _textInfo = transform.RecursiveFind("TextInfo").GetComponent<TextMeshProUGUI>();
        }

        private void Start()
        {
            _rewardManager = GameManagerEntry.GetManager<RewardManager>();
        }

        private void SelectRewardItem(int index)
        {
            Debug.Log("SelectRewardItem:" + index);
            _rewardManager.SelectReward(index);
            Hide();
        }

        public void SetRewards(IReadOnlyList<RewardEntity> rewards)
        {
            _rewardEntities = rewards;
        }

        public void Show()
        {
            // The rewards are rebuilt only when the page goes from hidden to visible; showing it
            // again while visible just re-enables the items.
            if (IsVisible() == false)
            {
                gameObject.SetActive(true);
                UpdateRewardsUI();
            }

            SetItemsInteractive(true);
        }

        private void SetItemsInteractive(bool interactive)
        {
            _uiRewardItems.ForEach(
                uiItem => uiItem.Interactive = interactive);
        }


        private void ShowTransitionEffect()
        {
            if (BattleCamera != null)
            {
                var brightness = BattleCamera.GetComponent<BrightnessContrastGamma>();
                var gaussianBlur = BattleCamera.GetComponent<GaussianBlur>();
                if (!_startSaved)
                {
                    _brightnessStart = brightness.Brightness;
                    _gaussianBlurStart = gaussianBlur.Amount;
                    _startSaved = true;
                }
                // Kills tweens targeting this page, including a running HideTransition. DOTween's
                // default kill does not complete them, so that OnComplete never resets
                // _startSaved.
                DOTween.Kill(this);
                DOTween.To(() => brightness.Brightness, value => brightness.Brightness = value, POST_PROCESSING_BRIGHTNESS,
                    _CameraAnimationFadeIn).SetTarget(this);
                DOTween.To(() => gaussianBlur.Amount, value => gaussianBlur.Amount = value, POST_PROCESSING_GAUSSIAN,
                    _CameraAnimationFadeIn).SetTarget(this);
            }
        }
        
        public void Hide()
        {
            Debug.Log("Hide");
            // OnHide fires only when the page was actually visible and is now deactivated.
            if (IsVisible())
            {
                gameObject.SetActive(false);
                OnHide?.Invoke();
            }
        }
        
        public void Open()
        {
            ShowTransitionEffect();
        
            Show();
        }

        private void Close()
        {
            _uiRewardItems.ForEach(item => item.PlayAnimation("Disappear"));
            _textInfo.GetComponent<Animator>().Play("Disappear");
            // HideTransition and Hide run in the callback handed to the button's "Click"
            // PlayAnimation.
            _buttonClose.GetComponent<Animator>().PlayAnimation("Click",() =>
            {
                HideTransition();
                Hide(); 
            });
        }

        /// <summary>
        /// Tweens back to the values saved by the first Open. Clearing _startSaved when the blur
        /// tween completes makes the next Open read fresh start values.
        /// </summary>
        public void HideTransition()
        {
            if (BattleCamera != null)
            {
                var brightness = BattleCamera.GetComponent<BrightnessContrastGamma>();
                var gaussianBlur = BattleCamera.GetComponent<GaussianBlur>();
                DOTween.To(() => brightness.Brightness, value => brightness.Brightness = value,
                    _brightnessStart, _CameraAnimationFadeOut).SetTarget(this);
                DOTween.To(() => gaussianBlur.Amount, value => gaussianBlur.Amount = value,
                    _gaussianBlurStart, _CameraAnimationFadeOut).SetTarget(this)
                    .OnComplete(() => _startSaved = false);
            }
        }

        public bool IsVisible()
        {
            return gameObject.activeSelf;
        }

        private void UpdateRewardsUI()
        {
            // A count mismatch is only logged; items beyond the rewards are hidden.
            if (_uiRewardItems.Length != _rewardEntities.Count)
            {
                Debug.LogError($"UI Count:{_uiRewardItems.Length} != Entity Count:{_rewardEntities.Count}");
            }

            for (int i = 0; i < _uiRewardItems.Length; i++)
            {
                _uiRewardItems[i].gameObject.SetActive(i < _rewardEntities.Count);
                if (i < _rewardEntities.Count)
                {
                    _uiRewardItems[i].SetDescription(_rewardEntities[i].GetContentDescription(), _rewardEntities[i].Image);
                }
            }
        }
    }
}
