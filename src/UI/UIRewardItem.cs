/*
 * A selectable reward card. OnTap pushes true into a subject only when the gesture has ended and
 * the item is interactive. Because DistinctUntilChanged drops repeats, Click runs once per
 * false→true change, and OnEnable re-arms it by pushing false. Click raises OnClickStart with
 * Index, plays "Click", and raises OnClickEnd when that animation's observable finishes. Pointer
 * enter and exit toggle the highlight sprite.
 */
using System;
using System.Collections;
using DigitalRubyShared;
using TMPro;
using UniRx;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using RensaNix.SyreTia.Utility;

namespace RensaNix.SyreTia.UI
{
    public class UIRewardItem : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
    {
        [NonSerialized] public bool Interactive;
        public int Index;

        public Action<int> OnClickEnd;
        public Action<int> OnClickStart;
        private TextMeshProUGUI _textDescription;
        private SpriteRenderer _imageHighlight;
        private Animator _animator;
        private Image _imageReward;

        private Subject<bool> _clickSubject;

        private void Awake()
        {
            _textDescription = GetComponentInChildren<TextMeshProUGUI>();
            _imageHighlight = transform.RecursiveFind("Highlight").GetComponent<SpriteRenderer>();
            _imageReward = transform.RecursiveFind("Image/Content").GetComponent<Image>();
            _animator = GetComponent<Animator>();
            _clickSubject = new Subject<bool>();
            // A second true before the next false is dropped, so double taps cannot select twice.
            _clickSubject
                .DistinctUntilChanged()
                .Where(isClick => isClick)
                .Subscribe(_ =>
                {
                    Click();
                });
        }

        private void OnDestroy()
        {
            _clickSubject.Dispose();
        }
        

        private void OnEnable()
        {
            Highlight(false);
            // Pushing false re-arms the click path each time the item is enabled again.
            _clickSubject.OnNext(false);
        }

        public void SetDescription(string text, Sprite image)
        {
            _textDescription.text = text;
            _imageReward.sprite = image;
        }

        
        public void OnTap(GestureRecognizer gesture) {
            if (gesture.State == GestureRecognizerState.Ended && Interactive) {
                _clickSubject.OnNext(true);
            }
        }

        private void Click()
        {
            // A tap while not interactive does nothing.
            if (Interactive == false)
                return;

            // Raised before the animation so listeners can react at once, for example by disabling
            // other items.
            OnClickStart?.Invoke(Index);

            ClickCoroutine()
                .ToObservable()
                .Subscribe(_ => { OnClickEnd?.Invoke(Index); });
        }


        public void OnPointerEnter(PointerEventData eventData)
        {
            Highlight(true);
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            Highlight(false);
        }

        private void Highlight(bool highlight)
        {
            // The XOR calls SetActive only when the wanted state differs from the current one.
            if (IsHighlight() ^ highlight)
                _imageHighlight.gameObject.SetActive(highlight);
        }

        private bool IsHighlight()
        {
            return _imageHighlight.gameObject.activeSelf;
        }

        public void PlayAnimation(string animaName)
        {
            _animator.PlayAnimation(animaName);
        }

        private IEnumerator ClickCoroutine()
        {
            yield return _animator.PlayAnimation("Click");
        }
    }
}
