/*
 * Controls one pooled hand-dice view. Awake runs Init, which finds the named child parts under the
 * transform. The DiceEntity setter and Refresh then copy the dice's icon, max point, loader-type
 * colors and castable highlight onto those parts, while the pointer and tap handlers drive
 * highlighting and clicks. Visibility goes through the _showRequest counter, which ShowImmediate
 * and ShowCoroutine share, so a hide waiting out its fixed step is dropped if any later visibility
 * request arrives. Pool callbacks clear highlights on spawn and make the view visible again on
 * despawn.
 */
using UnityEngine.EventSystems;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using RensaNix.SyreTia.Dice;
using RensaNix.SyreTia.GameFramework.Base;
using System;
using RensaNix.SyreTia.Battle;
using System.Collections;
using RensaNix.SyreTia.Map.GameFramework.Pool;
using System.Collections.Generic;
using RensaNix.SyreTia.Utility;

namespace RensaNix.SyreTia.UI
{
    public class UIHandDiceInfo : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPoolCallback
    {
        SpriteRenderer _imageHighlight;
        SpriteRenderer _imageHighlightAbility;
        SpriteRenderer _icon;
        UITipsHandDice _uiTipsHandDice;
        private MaterialPropertyBlock _prop;

        DiceEntity _diceEntity;
        Transform _effectRoot;
        GameObject _visibleObject;
        PoolManager _poolManager;
        List<Renderer> _setColorRenderers;
        ParticleSystem _lightParticleSystem;
        ParticleSystem.MainModule _mainModule;
        /// <summary>
        /// Every ShowImmediate and ShowCoroutine call increments this. A pending hide compares the
        /// value it captured to spot newer requests.
        /// </summary>
        int _showRequest;

        /// <summary>
        /// Becomes true when a non-null dice is assigned. After a tap it becomes false if OnClick
        /// returned true.
        /// </summary>
        public bool Interactable = false;

        /// <summary>
        /// Returning true marks the click as consumed, which turns off further taps until
        /// Interactable is set again.
        /// </summary>
        public Func<bool> OnClick;

        public DiceEntity DiceEntity
        {
            get { return _diceEntity; }
            set
            {
                _diceEntity = value;

                // Assigning null leaves Interactable and the colors as they were.
                if (_diceEntity != null)
                {
                    Interactable = true;
                    SetDiceColor(_diceEntity.LoaderType);
                }
            }
        }

        public MeshRenderer AbilityIcon { get; private set; }
        public TextMeshProUGUI TextMaxPoint { get; private set; }
        public Transform Root { get { return transform; } }
        public Transform EffectRoot { get { return _effectRoot; } }
        public Animator Animator { get; set; }
        public UITipsHandDice UITipsHandDice { get { return _uiTipsHandDice; } }

        /// <summary>
        /// Fetches the PoolManager on first use and caches it.
        /// </summary>
        PoolManager _PoolManager
        {
            get
            {
                if (_poolManager == null)
                {
                    _poolManager = GameManagerEntry.GetManager<PoolManager>();
                }
                return _poolManager;
            }
        }

        private void Awake()
        {
            Init();
        }

        public void Init()
        {
            // The first child is the object that ShowImmediate turns on and off.
            _visibleObject = Root.GetChild(0).gameObject;
            AbilityIcon = Root.RecursiveFind("DiceIcon").GetComponent<MeshRenderer>();
            TextMaxPoint = Root.RecursiveFind("MaxPoint").GetComponentInChildren<TextMeshProUGUI>();
            Animator = Root.GetComponentInChildren<Animator>();
            _uiTipsHandDice = Root.GetComponentInChildren<UITipsHandDice>();
            _uiTipsHandDice?.BindUIDiceInfo(this);
            _imageHighlight = Root.RecursiveFind("HighLight").GetComponent<SpriteRenderer>();
            _icon = Root.RecursiveFind("Icon").GetComponent<SpriteRenderer>();
            _imageHighlightAbility = Root.RecursiveFind("HighLight2").GetComponent<SpriteRenderer>();
            _effectRoot = Root.RecursiveFind("Effect");
            // These three renderers get the shader switch floats in SetDiceColor.
            _setColorRenderers = new List<Renderer>();
            _setColorRenderers.Add(Root.RecursiveFind("Border").GetComponent<MeshRenderer>());
            _setColorRenderers.Add(Root.RecursiveFind("DiceIcon").GetComponent<MeshRenderer>());
            _setColorRenderers.Add(Root.RecursiveFind("MaxPoint").GetComponent<MeshRenderer>());
            _prop = new MaterialPropertyBlock();
            // The start color of this particle system follows the dice's loader type.
            _lightParticleSystem = Root.RecursiveFind("dianshu_light/main").GetComponent<ParticleSystem>();
        }

        public void Refresh()
        {
            // Refresh needs DiceEntity to be set, since it reads the ability icon, the max point
            // and castability from it.
            _icon.sprite = DiceEntity.DiceAbility.RuntimeAbility.Icon;
            TextMaxPoint.text = DiceEntity.MaxPoint.ToString();
            SetDiceColor(DiceEntity.LoaderType);
            HighlightAbility(DiceEntity.DiceAbility.RuntimeAbility.IsCastable);
        }

        public void HighLight(bool enable)
        {
            if (enable)
            {
                // activeSelf is checked first so SetActive is only called on a real change.
                if (!_imageHighlight.gameObject.activeSelf)
                {
                    _imageHighlight.gameObject.SetActive(true);
                }
            }
            else if (_imageHighlight.gameObject.activeSelf)
            {
                _imageHighlight.gameObject.SetActive(false);
            }
        }

        public void HighlightAbility(bool visible)
        {
            _imageHighlightAbility.gameObject.SetActive(visible);
        }

        public void PlayAnimation(string animation)
        {
            Animator.Play(animation);
        }

        public Coroutine AnimateDestroy()
        {
            // The highlight is cleared before "Destroy" plays, and the view is hidden through the
            // request-counted Show(false) once the animation completes.
            HighLight(false);
            return Animator.PlayAnimation("Destroy", () =>
            {
                Show(false);
            });
        }

        public void Show(bool visible = true)
        {
            // The coroutine runs on MonoHelper.Instance, so it is not tied to this component's
            // active state.
            MonoHelper.Instance.StartCoroutine(ShowCoroutine(visible));
        }

        public void ShowImmediate(bool visible = true)
        {
            // Bumping the counter makes any hide still waiting in ShowCoroutine abort. The tips
            // component is enabled or disabled along with visibility.
            _showRequest++;
            _visibleObject.SetActive(visible);
            _uiTipsHandDice.enabled = visible;
        }

        public bool IsVisible()
        {
            return _visibleObject.activeSelf;
        }

        IEnumerator ShowCoroutine(bool visible)
        {
            // Example: Show(false) captures 5 and waits one fixed step; a Show(true) in between
            // raises the counter to 6. After the wait, 5 is not 6, so the hide is dropped.
            int request = ++_showRequest;
            if (IsVisible() != visible)
            {
                if (!visible)
                {
                    HighLight(false);
                    // Snaps the animator to "Idle" with a zero-length cross-fade and evaluates it
                    // with Update(0), waits one fixed step, then restores Normal update mode
                    // before checking for newer requests.
                    Animator.updateMode = AnimatorUpdateMode.AnimatePhysics;
                    Animator.CrossFadeInFixedTime("Idle", 0);
                    Animator.Update(0);
                    yield return new WaitForFixedUpdate();
                    Animator.updateMode = AnimatorUpdateMode.Normal;
                    if (request != _showRequest)
                    {
                        yield break;
                    }
                }
                ShowImmediate(visible);
            }
        }

        public void ShowEffect()
        {
            // Spawns the pooled "HandDiceEffect" under this view's Effect child.
            _PoolManager.Spawn("HandDiceEffect", _effectRoot);
        }

        void SetDiceColor(DiceLoaderType type)
        {
            BattleConfig battleConfig = GameManagerEntry.GetManager<BattleConfig>();
            Color color = Color.black;
            // Each loader type writes three shader floats on every renderer in _setColorRenderers
            // and picks CardParticleColors index 0 to 3. For example, Second sets _switch1 to 1
            // and the other two to 0, and uses index 1. Any other type leaves the materials alone
            // and keeps black.
            switch (type)
            {
                case DiceLoaderType.First:
                    _setColorRenderers.ForEach((colorRenderer) =>
                    {
                        colorRenderer.material.SetFloat("_switch1", 0);
                        colorRenderer.material.SetFloat("_switch2", 1);
                        colorRenderer.material.SetFloat("_switch3", 0);
                    });
                    color = battleConfig.CardParticleColors[0];
                    break;
                case DiceLoaderType.Second:
                    _setColorRenderers.ForEach((colorRenderer) =>
                    {
                        colorRenderer.material.SetFloat("_switch1", 1);
                        colorRenderer.material.SetFloat("_switch2", 0);
                        colorRenderer.material.SetFloat("_switch3", 0);
                    });
                    color = battleConfig.CardParticleColors[1];
                    break;
                case DiceLoaderType.Thrid:
                    _setColorRenderers.ForEach((colorRenderer) =>
                    {
                        colorRenderer.material.SetFloat("_switch1", 0);
                        colorRenderer.material.SetFloat("_switch2", 0);
                        colorRenderer.material.SetFloat("_switch3", 0);
                    });
                    color = battleConfig.CardParticleColors[2];
                    break;
                case DiceLoaderType.Fourth:
                    _setColorRenderers.ForEach((colorRenderer) =>
                    {
                        colorRenderer.material.SetFloat("_switch1", 0);
                        colorRenderer.material.SetFloat("_switch2", 0);
                        colorRenderer.material.SetFloat("_switch3", 1);
                    });
                    color = battleConfig.CardParticleColors[3];
                    break;
                default:
                    break;
            }
            // MainModule is a struct handle; setting startColor on the copy writes through to the
            // particle system.
            _mainModule = _lightParticleSystem.main;
            _mainModule.startColor = color;
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            HighLight(true);
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            HighLight(false);
        }

        public void OnTap(DigitalRubyShared.GestureRecognizer gesture)
        {
            // Acts only once the gesture has ended, and does nothing when the view is not
            // interactable or has no OnClick.
            if (gesture.State == DigitalRubyShared.GestureRecognizerState.Ended)
            {
                if (!Interactable || OnClick == null)
                {
                    return;
                }
                Interactable = !OnClick();
            }
        }

        public void OnSpawned()
        {
            // Clears both highlights so a reused view starts with none showing.
            HighLight(false);
            HighlightAbility(false);
        }

        public void OnDespawned()
        {
            // Makes the view visible at once and bumps the counter so any pending hide aborts,
            // leaving the pooled object visible for its next use.
            ShowImmediate(true);
        }
    }
}
