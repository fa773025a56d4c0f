/*
 * Drives the visuals of one dice slot from a DiceEntity. The constructor finds the text,
 * highlight, icon, percent bar, animator, particles and tips component under the given root.
 * Assigning DiceEntity tints the slot by loader type, and Refresh reads the entity's ability and
 * point. Point changes tween the number, the bar's shader value and the end light's rotation
 * together over one second. Visibility goes through Show, a coroutine run on MonoHelper.Instance,
 * or ShowImmediate; both bump a request counter so that an earlier hide still waiting gives up.
 * The animation helpers return coroutines so callers can wait on them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using TMPro;
using UnityEngine;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Battle;
using RensaNix.SyreTia.Data.Base;
using RensaNix.SyreTia.Dice;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.GameFramework.Template;
using RensaNix.SyreTia.Map.Battle.Particle;
using RensaNix.SyreTia.Map.GameFramework.Pool;
using RensaNix.SyreTia.Utility;

namespace RensaNix.SyreTia.UI
{
    public class UISiteDiceInfo
    {
        private Transform _root;
        private SpriteRenderer _imageHighlight;
        private SpriteRenderer _icon;
        private SpriteRenderer _pointPercentBar;
        private Transform _particleLightEnd;
        /// <summary>
        /// Rotation of the end light as authored in the prefab. UpdateLightEnd rewrites only its x
        /// angle, starting from this value, so y and z stay as authored.
        /// </summary>
        private Vector3 _lightEndPresetEulerAngles;
        private TextMeshProUGUI _textPoint;
        /// <summary>
        /// One property block is shared by the percent bar and the tinted renderers. Each use reads
        /// the renderer's current block first, so properties it does not set are kept.
        /// </summary>
        private MaterialPropertyBlock _prop;
        private Animator _animator;
        private UITipsSiteDice _uiTipsSiteDice;
        private DiceEntity _diceEntity;
        private Transform _effectRoot;
        private int _index;
        /// <summary>
        /// Point currently shown or being tweened toward. It starts at 0 and Reset sets it back to
        /// 0, so the next SetPoint counts up from zero.
        /// </summary>
        private int _currentPoint;
        private PoolManager _poolManager;
        private List<Renderer> _setColorRenderers;
        private ParticleSystem _lightStartParticle;
        private ParticleSystem _lightEndParticle;
        private ParticleSystem.MainModule _mainModule;
        /// <summary>
        /// Counter of visibility requests. After its fixed-step wait, ShowCoroutine compares its
        /// own number with this to learn whether a newer Show or ShowImmediate was issued.
        /// </summary>
        private int _showRequest;

        public UISiteDiceInfo(Transform root)
        {
            _root = root;
            _textPoint = _root.GetComponentInChildren<TextMeshProUGUI>();
            _imageHighlight = _root.RecursiveFind("HighLight").GetComponent<SpriteRenderer>();
            _animator = _root.GetComponentInChildren<Animator>();
            _uiTipsSiteDice = _root.GetComponentInChildren<UITipsSiteDice>();
            // The tips component gets its back reference to this info at once, before the
            // remaining children are looked up.
            _uiTipsSiteDice.BindSiteDiceInfo(this);

            _icon = _root.RecursiveFind("Icon").GetComponent<SpriteRenderer>();
            _pointPercentBar = _root.RecursiveFind("PercentBar").GetComponent<SpriteRenderer>();
            _particleLightEnd = _root.RecursiveFind("LightEnd");
            _lightEndPresetEulerAngles = _particleLightEnd.localEulerAngles;
            _effectRoot = _root.RecursiveFind("Effect");
            _prop = new MaterialPropertyBlock();
            _setColorRenderers = new List<Renderer>();
            // Border and DiceIcon are the renderers whose shader switches SetDiceColor flips.
            _setColorRenderers.Add(_root.RecursiveFind("Border").GetComponent<MeshRenderer>());
            _setColorRenderers.Add(_root.RecursiveFind("DiceIcon").GetComponent<MeshRenderer>());

            _lightStartParticle = _root.RecursiveFind("dianshu_light/main").GetComponent<ParticleSystem>();
            _lightEndParticle = _root.RecursiveFind("LightEnd/main").GetComponent<ParticleSystem>();
        }

        public Animator Animator => _animator;

        public Transform EffectRoot => _effectRoot;

        public DiceEntity DiceEntity
        {
            get => _diceEntity;
            set
            {
                _diceEntity = value;
                // Setting null only clears the reference; the tint from the previous dice stays in
                // place.
                if (_diceEntity != null) SetDiceColor(_diceEntity.LoaderType);
            }
        }

        public UITipsSiteDice UITipsSiteDice
        {
            get => _uiTipsSiteDice;
            set => _uiTipsSiteDice = value;
        }

        public Transform Root
        {
            get => _root;
            set => _root = value;
        }

        public int Index
        {
            get => _index;
            set => _index = value;
        }

        private PoolManager _PoolManager
        {
            get
            {
                // Looked up on first use and cached for later calls.
                if (_poolManager == null) _poolManager = GameManagerEntry.GetManager<PoolManager>();
                return _poolManager;
            }
        }

        /// <summary>
        /// DiceEntity must already be set, because the ability icon, the point and the highlight
        /// state are all read from it.
        /// </summary>
        public void Refresh()
        {
            var ability = _diceEntity.DiceAbility.RuntimeAbility;

            _icon.sprite = ability.Icon;
            SetPoint(_diceEntity.Point);
            // The highlight shows only when the ability is castable and also has an animation.
            HighLight(ability.IsCastable && ability.HasAnimation);
        }

        public void HighLight(bool enable)
        {
            if (enable)
            {
                // SetActive is called only when the state actually changes.
                if (!_imageHighlight.gameObject.activeSelf) _imageHighlight.gameObject.SetActive(true);
            }
            else
            {
                if (_imageHighlight.gameObject.activeSelf) _imageHighlight.gameObject.SetActive(false);
            }
        }

        public void PlayAnimation(string animation)
        {
            _animator.Play(animation);
        }

        public void ShowEffect()
        {
            _PoolManager.Spawn("SiteDiceEffect", _effectRoot);
        }

        public void ShowParticleToTotalPoint()
        {
            var poolManager = GameManagerEntry.GetManager<PoolManager>();
            var trans = poolManager.Spawn("SiteToTotalPoint", EffectRoot);
            var pcs = trans.GetComponent<ParticleSystem>();
            var em = pcs.emission;
            // Rate is Point divided by the loop duration, truncated, plus one, so roughly Point
            // particles leave during one loop. For example, Point 7 with duration 2 gives 3 + 1 =
            // 4 per second, which is 8 particles in 2 seconds. A point of 0 still emits one per
            // second.
            var num = (int)(DiceEntity.Point / pcs.main.duration);
            num++;
            em.rateOverTime = new ParticleSystem.MinMaxCurve(num);
            {
                var scattering = trans.GetComponentInChildren<ParticleScattering>();
                // Scattered particles fly toward the owner's total point text.
                scattering.TargetTrans = DiceEntity.Owner.UIForm.TextTotalPoint.Root;
            }
        }

        public Coroutine PlayAnimation(string animation, AnimationHelper.OnAnimationComplete onAnimationComplete)
        {
            return _animator.PlayAnimation(animation, onAnimationComplete);
        }

        public Coroutine PlayCastAnimation()
        {
            // The highlight turns off only after the Cast animation reports completion.
            return _animator.PlayAnimation("Cast", () => { HighLight(false); });
        }

        public Coroutine PlayUnhighlight()
        {
            return _animator.PlayAnimation("Unhighlight", () => { HighLight(false); });
        }

        public bool IsVisible()
        {
            return _root.gameObject.activeSelf;
        }

        private void SetPoint(int point)
        {
            // If the point is unchanged, nothing is touched and any running tweens continue.
            if (_currentPoint == point) return;

            // tmpPoint starts at the previous target and is captured by the tween's getter and
            // setter, so the text counts from the old value to the new one.
            var tmpPoint = _currentPoint;
            _currentPoint = point;
            UpdatePointText(tmpPoint);
            // Both the number tween and the percent tween carry _textPoint as their id, so both
            // are killed here. The new tweens start from the previous target, not from the value
            // shown mid-tween.
            DOTween.Kill(_textPoint);
            DOTween.To(() => tmpPoint,
                value =>
                {
                    tmpPoint = value;
                    UpdatePointText(tmpPoint);
                },
                point, 1).SetEase(Ease.OutCubic).SetId(_textPoint);

            // The bar and light snap to the old fraction first, then tween to the new one. For
            // example, old 3, new 6 and MaxPoint 12 tweens from 0.25 to 0.5 over one second with
            // an OutCubic ease.
            float percent = GetPercent(tmpPoint);
            UpdatePercentBar(percent);
            UpdateLightEnd(percent);

            DOTween.To(() => percent,
                value =>
                {
                    percent = value;
                    UpdatePercentBar(percent);
                    UpdateLightEnd(percent);
                },
                GetPercent(point), 1).SetEase(Ease.OutCubic).SetId(_textPoint);
        }

        private void UpdatePercentBar(float percent)
        {
            _pointPercentBar.GetPropertyBlock(_prop);
            // The shader's _line float receives the fraction point / MaxPoint.
            _prop.SetFloat("_line", percent);
            _pointPercentBar.SetPropertyBlock(_prop);
        }

        private void UpdateLightEnd(float percent)
        {
            var eulerAngles = _lightEndPresetEulerAngles;
            // The fraction maps to a negative turn about x, so 0.25 gives -90 degrees and 1 gives
            // a full -360.
            eulerAngles.x = -percent * 360;
            _particleLightEnd.localRotation = Quaternion.Euler(eulerAngles);
        }

        private void UpdatePointText(int point)
        {
            _textPoint.text = point.ToString();
        }

        private float GetPercent(int point)
        {
            // The cast to float keeps partial fills. With a MaxPoint of 0, the float division
            // yields infinity or NaN instead of throwing.
            return point / (float)_diceEntity.MaxPoint;
        }

        /// <summary>
        /// Zeroes the stored point, the bar and the light; the point text keeps whatever it last
        /// showed.
        /// </summary>
        public void Reset()
        {
            _currentPoint = 0;
            UpdatePercentBar(0);
            UpdateLightEnd(0);
        }

        public Coroutine AnimateDestroy()
        {
            HighLight(false);
            // When Destroy completes, Show(false) hides the root, which also clears the highlight
            // and resets the bar.
            return _animator.PlayAnimation("Destroy", () => { Show(false); });
        }

        /// <summary>
        ///     开启/关闭骰子UI表现，并重置骰子UI状态
        /// </summary>
        public void Show(bool visible)
        {
            // The coroutine runs on a shared MonoBehaviour, since this plain class has no update
            // loop of its own.
            MonoHelper.Instance.StartCoroutine(ShowCoroutine(visible));
        }

        public void ShowImmediate(bool visible)
        {
            // Incrementing the counter makes any hide coroutine still waiting stop, so it cannot
            // override this call.
            _showRequest++;
            // XOR is true only when the current state differs from the requested one.
            if (IsVisible() ^ visible) Root.gameObject.SetActive(visible);
        }

        private IEnumerator ShowCoroutine(bool visible)
        {
            // Records this call's number so that the check after the wait can tell whether it is
            // still the latest request.
            int request = ++_showRequest;
            if (IsVisible() ^ visible)
            {
                // Showing activates the root at once, while hiding first returns the slot to a
                // neutral state.
                if (!visible)
                {
                    HighLight(false);
                    Reset();
                    Animator.updateMode = AnimatorUpdateMode.AnimatePhysics;
                    // Idle is entered with zero fade and evaluated immediately, and one fixed step
                    // passes in physics update mode before normal mode is restored.
                    Animator.CrossFadeInFixedTime("Idle", 0);
                    Animator.Update(0);
                    yield return new WaitForFixedUpdate();
                    Animator.updateMode = AnimatorUpdateMode.Normal;
                    // A newer Show or ShowImmediate during the wait cancels this hide, leaving the
                    // newer request to decide visibility.
                    if (request != _showRequest)
                    {
                        yield break;
                    }
                }

                Root.gameObject.SetActive(visible);
            }
        }


        private void SetDiceColor(DiceLoaderType type)
        {
            // Each loader type sets one combination of the three shader switches on the border and
            // icon. It also picks the particle colour from BattleConfig.CardParticleColors at
            // positions 0 to 3 in case order.
            var manager = GameManagerEntry.GetManager<BattleConfig>();
            // Any other loader type leaves the switches untouched and gives black particles.
            var color = Color.black;
            switch (type)
            {
                case DiceLoaderType.First:
                {
                    _setColorRenderers.ForEach(renderer =>
                    {
                        renderer.GetPropertyBlock(_prop);
                        _prop.SetFloat("_switch1", 0);
                        _prop.SetFloat("_switch2", 1);
                        _prop.SetFloat("_switch3", 0);
                        renderer.SetPropertyBlock(_prop);
                    });
                    color = manager.CardParticleColors[0];
                    break;
                }
                case DiceLoaderType.Second:
                {
                    _setColorRenderers.ForEach(renderer =>
                    {
                        renderer.GetPropertyBlock(_prop);
                        _prop.SetFloat("_switch1", 1);
                        _prop.SetFloat("_switch2", 0);
                        _prop.SetFloat("_switch3", 0);
                        renderer.SetPropertyBlock(_prop);
                    });
                    color = manager.CardParticleColors[1];
                    break;
                }
                case DiceLoaderType.Thrid:
                {
                    _setColorRenderers.ForEach(renderer =>
                    {
                        renderer.GetPropertyBlock(_prop);
                        _prop.SetFloat("_switch1", 0);
                        _prop.SetFloat("_switch2", 0);
                        _prop.SetFloat("_switch3", 0);
                        renderer.SetPropertyBlock(_prop);
                    });
                    color = manager.CardParticleColors[2];
                    break;
                }
                case DiceLoaderType.Fourth:
                {
                    _setColorRenderers.ForEach(renderer =>
                    {
                        renderer.GetPropertyBlock(_prop);
                        _prop.SetFloat("_switch1", 0);
                        _prop.SetFloat("_switch2", 0);
                        _prop.SetFloat("_switch3", 1);
                        renderer.SetPropertyBlock(_prop);
                    });
                    color = manager.CardParticleColors[3];
                    break;
                }
            }

            // MainModule is a struct view onto its particle system, so setting startColor through
            // the copy still changes the system; the field is simply reused for each of the two
            // systems.
            _mainModule = _lightStartParticle.main;
            _mainModule.startColor = color;
            _mainModule = _lightEndParticle.main;
            _mainModule.startColor = color;
        }
    }
}
