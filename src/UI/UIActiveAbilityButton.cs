/*
 * Drives a tappable ability button in the battle UI. A tap that reaches the Ended state runs
 * OnClick only while Interactable is true and neither LockInteractable nor DisableClick is set.
 * Interactable is only a flag: callers set it, then call RefreshInteractable for the highlight and
 * particles and RefreshUI for the desaturated look. Long-press tips come from the base class and
 * show the runtime description of the player's first active ability.
 */
using DigitalRubyShared;
using System;
using UnityEngine;
using RensaNix.SyreTia.Role;
using RensaNix.SyreTia.Utility;

namespace RensaNix.SyreTia.UI
{
    public class UIActiveAbilityButton : UIBaseTips
    {
        [SerializeField]
        private SpriteRenderer _highlight;
        [SerializeField]
        private Animator _animator;
        [SerializeField]
        private ParticleSystem _particleSystem;

        private RoleEntity _player;

        public Action OnClick;

        private SpriteRenderer _icon;
        public bool Interactable { get; set; }

        // 技能有效性
        public bool LockInteractable { get; set; }
        // 防止滑动屏幕造成多次点击
        public bool DisableClick { get; set; }

        private Renderer _modelRenderer;
        private Renderer _iconRenderer;
        private MaterialPropertyBlock _propertyBlock;

        void Awake()
        {
            // The Icon child must exist under this transform and carry a SpriteRenderer;
            // _iconRenderer below is that same component, kept for shader properties.
            _icon = transform.RecursiveFind("Icon").GetComponent<SpriteRenderer>();

            _iconRenderer = _icon.GetComponent<SpriteRenderer>();
            _modelRenderer = GetComponent<MeshRenderer>();
            _propertyBlock = new MaterialPropertyBlock();
        }

        protected override void Start()
        {
            base.Start();
            // base.Start must run first because it fills _battleManager, whose PlayerEntity is
            // cached here for the tips text.
            _player = _battleManager.PlayerEntity;
            // The button starts non-interactable, so RefreshInteractable hides the highlight and
            // stops particle emission.
            this.Interactable = false;
            RefreshInteractable();
        }

        public void Highlight(bool visible)
        {
            // XOR is true only when the current active state differs from the requested one, so
            // SetActive runs only on a real change.
            if (IsHighlight() ^ visible)
            {
                _highlight.gameObject.SetActive(visible);
            }
        }

        private bool IsHighlight()
        {
            return _highlight.gameObject.activeSelf;
        }

        public void SetIcon(Sprite icon)
        {
            _icon.sprite = icon;
        }

        protected override string[] GetTipsInfos()
        {
            // Returns null when the player has no active ability; otherwise only the first
            // ability's description is shown.
            if (_player.RoleState.ActiveAbilities.Count > 0)
            {

                string str = _player.RoleState.ActiveAbilities[0].RuntimeDesc;
                string[] infos = new string[] { str };
                return infos;
            }
            return null;
        }

        public void OnTap(GestureRecognizer gesture)
        {
            if (gesture.State != GestureRecognizerState.Ended)
            {
                return;
            }
            if (DisableClick || LockInteractable || !Interactable)
            {
                return;
            }

            // The click animation plays before the listener check, so it plays even when nothing
            // is subscribed.
            _animator.Play("ActiveAbilityClick");

            if (OnClick == null)
            {
                return;
            }

            OnClick();
        }

        public void RefreshUI()
        {
            // The value is 0 when interactable and 1 when not, so a locked-out button is drawn
            // fully desaturated.
            var desaturate = Interactable ? 0 : 1.0f;

            // Reading the block first keeps the renderer's other per-renderer properties. The one
            // block object is reused for both renderers and is read again each time.
            _modelRenderer.GetPropertyBlock(_propertyBlock);
            _propertyBlock.SetFloat("_desaturate_2", desaturate);
            _modelRenderer.SetPropertyBlock(_propertyBlock);

            _iconRenderer.GetPropertyBlock(_propertyBlock);
            _propertyBlock.SetFloat("_desaturate", desaturate);
            _iconRenderer.SetPropertyBlock(_propertyBlock);
        }

        public void RefreshInteractable()
        {
            Highlight(Interactable);

            var emission = _particleSystem.emission;
            // Emits 15 particles per second while interactable and none otherwise.
            emission.rateOverTime = Interactable ? 15 : 0;
        }
    }
}
