using DigitalRubyShared;
using TMPro;
using UnityEngine;
using RensaNix.SyreTia.Ability.Passive;
using RensaNix.SyreTia.Utility;

namespace RensaNix.SyreTia.UI
{
    /// <summary>
    /// Icon of one passive ability on a role panel. It shows the ability's icon and an optional
    /// number (a counter or threshold set by the ability), greys out while the ability is off or
    /// unusable, and lets the player switch the ability on and off with a tap while interactable.
    /// </summary>
    public class UITipsPassiveAbility : UIBaseTips
    {
        private SpriteRenderer _icon;
        private MaterialPropertyBlock _propertyBlock;
        private GameObject _numTips;
        private TextMeshProUGUI _textNum;
        private Animator _animator;
        private Transform _effectRoot;

        private BasePassiveAbility _ability;

        /// <summary>
        /// Set by the role panel: true only during the player's own turn.
        /// </summary>
        public bool Interactable { get; set; }

        /// <summary>
        /// Set by abilities that forbid switching this passive by hand; it blocks taps even while
        /// Interactable is true.
        /// </summary>
        public bool LockInteractable { get; set; }

        public Transform EffectRoot => _effectRoot;

        protected override UIFormBattle.TipsType _TipsType
        {
            get { return UIFormBattle.TipsType.Passive; }
        }

        private void Awake()
        {
            _icon = transform.RecursiveFind("Icon").GetComponent<SpriteRenderer>();
            _propertyBlock = new MaterialPropertyBlock();
            _numTips = transform.RecursiveFind("NumTips").gameObject;
            _textNum = _numTips.transform.RecursiveFind("Num").GetComponent<TextMeshProUGUI>();
            _animator = GetComponent<Animator>();
            _effectRoot = transform.RecursiveFind("Effect");
        }

        public void SetIcon(Sprite icon)
        {
            _icon.sprite = icon;
        }

        /// <summary>
        /// The role panel binds the other way round with BasePassiveAbility.BindUI.
        /// </summary>
        public void BindAbility(BasePassiveAbility ability)
        {
            _ability = ability;
        }

        public void Show(bool visible)
        {
            gameObject.SetActive(visible);
        }

        public void ShowNumTips(bool visible = true)
        {
            _numTips.SetActive(visible);
        }

        public void SetNumTips(int num)
        {
            _textNum.text = num.ToString();
        }

        /// <summary>
        /// Plays a state and returns when its current loop has finished.
        /// </summary>
        public Coroutine PlayAnimation(string animationName)
        {
            return _animator.PlayAnimation(animationName);
        }

        /// <summary>
        /// Restarts the state from its beginning without waiting for it.
        /// </summary>
        public void PlayAnimationImmediate(string animationName)
        {
            _animator.Play(animationName, -1, 0);
        }

        /// <summary>
        /// The icon is desaturated while the ability is off or not usable this round; an open
        /// popup is refreshed so its on/off line follows.
        /// </summary>
        public void RefreshPassiveUI()
        {
            var desaturate = _ability.IsEffective && _ability.Usable ? 0 : 1.0f;

            _icon.GetPropertyBlock(_propertyBlock);
            _propertyBlock.SetFloat("_desaturate", desaturate);
            _icon.SetPropertyBlock(_propertyBlock);

            UpdateTips();
        }

        /// <summary>
        /// The first line is the runtime description followed by the on/off state, then one line
        /// per vocabulary.
        /// </summary>
        protected override string[] GetTipsInfos()
        {
            var infos = _ability.GetFullDescriptions();
            var onOff = _ability.IsEffective
                ? I2.Loc.ScriptLocalization.CodeText_BattleTips.Passive_OnOff_Enable
                : I2.Loc.ScriptLocalization.CodeText_BattleTips.Passive_OnOff_Disable;
            infos[0] = infos[0] + "\n" + onOff;
            return infos;
        }

        /// <summary>
        /// A finished tap switches the ability on or off, unless the icon is not interactable or is
        /// locked.
        /// </summary>
        public void OnTap(GestureRecognizer gesture)
        {
            if (gesture.State != GestureRecognizerState.Ended)
            {
                return;
            }

            if (!Interactable || LockInteractable)
            {
                return;
            }

            _ability.ToggleActivate();
            RefreshPassiveUI();
        }
    }
}
