/*
 * Shows floating heal and damage numbers for one role. ShowEffect sends normal events into one
 * UniRx subject and fatigue events into another. OnEnable subscribes each subject through
 * MinInterval, with 0.5 s for normal events and 1 s for fatigue ones, and OnDisable drops those
 * subscriptions. Each event that gets through spawns a pooled popup under this HUD with a signed
 * number.
 */
using System;
using UnityEngine;
using TMPro;
using UniRx;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.Role;
using RensaNix.SyreTia.Map.GameFramework.Pool;
using RensaNix.SyreTia.Utility;

namespace RensaNix.SyreTia.UI
{
    public class UIFormHud : MonoBehaviour
    {
        public enum HudEffectType
        {
            Normal,
            Fatigue
        }
        
        [SerializeField]
        private Animator _animator;

        /// <summary>
        /// Holds one call's arguments while it waits in a subject.
        /// </summary>
        private class ShowEffectEvent
        {
            public int Effect;
            public bool IsCrit;
            public HudEffectType Type;
        }

        private RoleEntity _roleEntity;
        private Subject<ShowEffectEvent> _showNormalSubject;
        private Subject<ShowEffectEvent> _showSpecialSubject;
        private PoolManager _poolManager;

        private IDisposable _normalSubscriber;
        private IDisposable _specialSubscriber;
        
        private void Awake()
        {
            _showNormalSubject = new Subject<ShowEffectEvent>();
            _showSpecialSubject = new Subject<ShowEffectEvent>();
        }

        private void OnEnable()
        {
            _normalSubscriber = _showNormalSubject.MinInterval(TimeSpan.FromSeconds(0.5))
                .Subscribe(ShowEffectImmediate);
            _specialSubscriber = _showSpecialSubject.MinInterval(TimeSpan.FromSeconds(1))
                .Subscribe(ShowEffectImmediate);
        }

        /// <summary>
        /// Disposing only the subscriptions keeps the subjects alive, so OnEnable can subscribe
        /// again. Events sent while the object is disabled are not shown.
        /// </summary>
        private void OnDisable()
        {
            _normalSubscriber.Dispose();
            _specialSubscriber.Dispose();
        }

        private void Start()
        {
            _poolManager = GameManagerEntry.GetManager<PoolManager>();
        }

        private void OnDestroy()
        {
            _showNormalSubject.Dispose();
            _showSpecialSubject.Dispose();
        }

        public void SetRoleEntity(RoleEntity roleEntity)
        {
            _roleEntity = roleEntity;
        }

        /// <summary>
        /// Only Fatigue goes to the slower special stream; every other type uses the normal one.
        /// </summary>
        public void ShowEffect(int effect, bool isCrit = false, HudEffectType type = HudEffectType.Normal)
        {
            var showEffectEvent = new ShowEffectEvent()
            {
                Effect = effect,
                IsCrit = isCrit,
                Type = type
            };
            if (type == HudEffectType.Normal)
            {
                _showNormalSubject.OnNext(showEffectEvent);
            }
            else
            {
                _showSpecialSubject.OnNext(showEffectEvent);
            }
        }

        private void ShowEffectImmediate(ShowEffectEvent effectEvent)
        {
            string tipsType = null;
            // A positive effect always uses the heal popup, whatever its type or crit flag.
            // Examples: -12 with crit on a normal event gives CritDamageTips "-12"; 5 as fatigue
            // gives NormalHealTips "+5"; 0 as a normal event gives NormalDamageTips "0".
            if (effectEvent.Effect > 0)
            {
                tipsType = "NormalHealTips";
            }
            else if (effectEvent.Type == HudEffectType.Normal)
            {
                tipsType = effectEvent.IsCrit ? "CritDamageTips" : "NormalDamageTips";
            }
            else
            {
                tipsType = "FatigueDamageTips";
            }
            // The popup is parented to this HUD's transform.
            var tipsTransform = _poolManager.Spawn(tipsType, transform);
            var effectText = tipsTransform.GetComponentInChildren<TextMeshProUGUI>();
            // The three format sections give positives a "+", negatives a "-", and print zero as
            // "0".
            effectText.text = effectEvent.Effect.ToString("+0;-0;0");
        }

        public Coroutine PlayDieAnimation(AnimationHelper.OnAnimationComplete onComplete)
        {
            return _animator.PlayAnimation("Die", onComplete);
        }

        public void PlayIdleAnima()
        {
            _animator.Play("DieIdle");
        }
    }
}
