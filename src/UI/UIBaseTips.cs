/*
 * Base for battle UI elements that show a tip popup while long-pressed. Start caches the battle
 * and data managers. It finds a collider on the object or a child, or a RectTransform, for sizing.
 * It also subscribes to the long-press gesture script on the same object. Began shows the tip
 * through the battle form with strings from the overridable GetTipsInfos, and Ended hides it.
 * IsPointerOver tracks whether this element's tip is open, so UpdateTips can refresh it and
 * disabling the object hides it.
 */
using DigitalRubyShared;
using UnityEngine;
using RensaNix.SyreTia.Battle;
using RensaNix.SyreTia.Data;
using RensaNix.SyreTia.GameFramework.Base;

namespace RensaNix.SyreTia.UI
{

    public class UIBaseTips:MonoBehaviour
    {
        protected DataManager _dataManager;
        protected BattleManager _battleManager;
        Collider _collider;
        RectTransform _rectTransform;


        /// <summary>
        /// A collider takes precedence, with its world bounds cut to x and y. For a RectTransform,
        /// GetWorldCorners fills bottom-left, top-left, top-right, bottom-right, so the returned x
        /// is the top-edge length and y the left-edge length. The size is zero when neither exists.
        /// </summary>
        protected Vector2 TargetSize
        {
            get
            {
                if (_collider != null)
                {
                    return _collider.bounds.size;
                }

                if (_rectTransform != null)
                {
                    var corners = new Vector3[4];
                    _rectTransform.GetWorldCorners(corners);
                    float width = Vector3.Distance(corners[0], corners[1]);
                    float height = Vector3.Distance(corners[1], corners[2]);
                    return new Vector2(height, width);
                }

                return Vector2.zero;
            }
        }

        protected bool IsPointerOver;


        /// <summary>
        /// Subclasses override these to choose the tip kind and popup direction passed to the
        /// battle form.
        /// </summary>
        protected virtual UIFormBattle.TipsType _TipsType
        {
            get
            {
                return UIFormBattle.TipsType.Normal;
            }
        }
        protected virtual UIFormBattle.PopupDir _PopupDir
        {
            get
            {
                return UIFormBattle.PopupDir.SceneCenter;
            }
        }


        protected virtual void Start()
        {
            _battleManager = GameManagerEntry.GetManager<BattleManager>();
            _dataManager = GameManagerEntry.GetManager<DataManager>();

            // collider
            _collider = GetComponent<Collider>();
            if (_collider == null)
            {
                _collider = GetComponentInChildren<Collider>();
            }

            // This is null when the object has a plain Transform.
            _rectTransform = transform as RectTransform;

            // This script must be on the same object; without it the next line would throw.
            var longPressScript = GetComponent<LongPressGestureRecognizerComponentScript>();
            longPressScript.GestureStateUpdated.AddListener(OnLongPress);
        }

        protected virtual void OnEnable()
        {
            // Resetting on enable stops a stale flag from calling HideTips on the next disable.
            IsPointerOver = false;
        }

        protected virtual void OnDisable()
        {
            // Only a tip this element opened is hidden, so disabling other elements leaves the
            // shared popup alone.
            if (IsPointerOver)
            {
                HideTips();
            }
        }

        public void OnLongPress(GestureRecognizer gesture)
        {
            // States other than Began and Ended are ignored.
            switch (gesture.State)
            {
                case GestureRecognizerState.Began:
                    {
                        OnLongPressBegin();
                        break;
                    }
                case GestureRecognizerState.Ended:
                    {
                        OnLongPressEnd();
                        break;
                    }
            }

        }

        public virtual void OnLongPressBegin()
        {
            Debug.Log("Tip GO:" + gameObject.name);
            ShowTips();
        }

        public virtual void OnLongPressEnd()
        {
            HideTips();
        }

        protected void ShowTips()
        {
            IsPointerOver = true;
            _battleManager.UIFormBattle.ShowTipsInfo(_TipsType, GetTipsInfos(), transform.position, TargetSize, _PopupDir, true);
        }

        protected void HideTips()
        {
            IsPointerOver = false;
            _battleManager.UIFormBattle.HideTipsInfo(_TipsType);
        }

        public void UpdateTips()
        {
            // Refreshes content and position only while this element's tip is open. The final
            // argument is false here and true in ShowTips.
            if (IsPointerOver)
            {
                _battleManager.UIFormBattle.ShowTipsInfo(_TipsType, GetTipsInfos(), transform.position, TargetSize, _PopupDir, false);
            }
        }

        /// <summary>
        /// The default is an empty array; subclasses supply the lines to display.
        /// </summary>
        protected virtual string[] GetTipsInfos()
        {
            return new string[0];
        }
    }
}
