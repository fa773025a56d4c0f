/*
 * Drives the on-screen panel for one role. Init takes a RoleEntity and caches it and its
 * RoleState, then fills the HP bar, the attack text, the passive and active ability icons and the
 * defense tip, and clears the site dice row. Live updates come later through
 * BindAttributeListener, which subscribes the attack text, the HP handler, the armor tip and the
 * card-deck tip to the role; UnbindAttributeListener removes those same subscriptions. Both read
 * the cached role, so Init must run before either of them. Site dice and the total point are
 * animated by coroutines started on this component, and the defense and dialogue calls pass
 * visibility and content on to child widgets.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.GameFramework.Template;
using RensaNix.SyreTia.Role;
using RensaNix.SyreTia.Utility;
using RensaNix.SyreTia.UI.Widget;
using RensaNix.SyreTia.Ability.Passive;

namespace RensaNix.SyreTia.UI
{
    public class UIFormRole : MonoBehaviour
    {
        [SerializeField]
        private CustomProgressBar _hpBar;
        [SerializeField]
        private UITipsAttack _uiTipsAttack;
        [SerializeField]
        private UITotalPointText _textTotalPoint;
        [SerializeField]
        private UISiteDiceShowBar _uiSiteDiceShowBar;
        [SerializeField]
        private List<UITipsPassiveAbility> _uiPassiveAbilityIcons;
        [SerializeField]
        private UIActiveAbilityButton _uiActiveAbilityButton;
        [SerializeField]
        private UITipsArmor _uiTipsArmor;
        [SerializeField]
        private UITipsCardDeck _uiTipsCardDeck;
        [SerializeField]
        private UITipsDefense _uiTipsDefense;
        [SerializeField]
        private Transform _effectRoot;
        [SerializeField]
        private Transform _defenseRoot;
        [SerializeField]
        private UITipsDialogue _uiTipsDialogue;

        /// <summary>
        /// Both fields are set only in Init. Every other method that reads them needs Init to have
        /// run first, or it throws a NullReferenceException.
        /// </summary>
        RoleState _role;
        RoleEntity _roleEntity;

        public UIActiveAbilityButton UIActiveAbilityButton { get { return _uiActiveAbilityButton; } }
        public List<UITipsPassiveAbility> UIPassiveAbilityIcons { get { return _uiPassiveAbilityIcons; } }
        public UITotalPointText TextTotalPoint { get { return _textTotalPoint; } }
        public UISiteDiceShowBar UISiteDiceShowBar { get { return _uiSiteDiceShowBar; } }
        public UITipsCardDeck UITipsCardDeck { get { return _uiTipsCardDeck; } }
        public Transform EffectRoot { get { return _effectRoot; } }
        public UITipsArmor UITipsArmor { get { return _uiTipsArmor; } }

        public void Init(RoleEntity role)
        {
            _role = role.RoleState;
            _roleEntity = role;
            // Init passes true so the bar's maximum is written even when it already matches the
            // role's MaxHp.
            UpdateHpUI(true);
            // The cast needs the Attack attribute to be a StrengthAttribute, or it throws
            // InvalidCastException. The int cast truncates, so a TrueValue of 7.9 shows as 7.
            StrengthAttribute atkAttr = (StrengthAttribute)_role.GetAttribute(AttributeName.Attack);
            _uiTipsAttack.SetAttackText((int)atkAttr.TrueValue);

            CleanDiceInfos();
            LoadPassiveAbilityIcons();
            LoadActiveAbilityIcon();
            // This runs after LoadPassiveAbilityIcons and touches every slot in the list,
            // including slots hidden because the role has fewer passives.
            SetPassiveInteractable(false);
            ResetPassiveInteractable();
            _uiTipsDefense.BindRole(_roleEntity);
        }

        public void SetPassiveInteractable(bool enable)
        {
            UIPassiveAbilityIcons.ForEach((uiPassive) => uiPassive.Interactable = enable);
        }

        protected void ResetPassiveInteractable()
        {
            UIPassiveAbilityIcons.ForEach((uiPassive) => uiPassive.LockInteractable = false);
        }

        public void BindAttributeListener()
        {
            var atkAttr = _role.GetAttribute(AttributeName.Attack);
            atkAttr.AddListener(_uiTipsAttack.HandleAttackChange, true);
            var hpAttr = _role.GetAttribute(AttributeName.Hp);
            hpAttr.AddListener(HandleHpChange, true);
            _uiTipsArmor.BindRole(_roleEntity);
            _roleEntity.CardDeck.AddDeckChangeHandler(_uiTipsCardDeck.UpdateRepository, false);
        }

        public void UnbindAttributeListener()
        {
            var atkAttr = _role.GetAttribute(AttributeName.Attack);
            // Removal works because a method-group delegate compares equal to the one added in
            // BindAttributeListener when the target and method are the same.
            atkAttr.RemoveListener(_uiTipsAttack.HandleAttackChange);
            var hpAttr = _role.GetAttribute(AttributeName.Hp);
            hpAttr.RemoveListener(HandleHpChange);
            _uiTipsArmor.UnbindRole();
            _roleEntity.CardDeck.RemoveDeckChangeHandler(_uiTipsCardDeck.UpdateRepository);
        }

        public void BindDiceAmountListener()
        {
        }

        public void UnbindDiceAmountListener()
        {
        }

        /// <summary>
        /// Sets the total point text to 0 at once and hides every site dice slot with no animation.
        /// </summary>
        public void CleanDiceInfos()
        {
            SetDefaultTotalPoint();
            foreach (var info in _uiSiteDiceShowBar.SiteDiceInfos)
            {
                info.Show(false);
            }
        }

        public Coroutine UpdateSiteUI()
        {
            // The returned Coroutine lets callers yield on it. The bar gets
            // AnimateUpdateTotalPoint as a callback, so the total text animates toward
            // _roleEntity.TotalPoint at whatever moment the bar calls it.
            return StartCoroutine(UISiteDiceShowBar.AnimateUpdateUI(AnimateUpdateTotalPoint));
        }

        IEnumerator UpdateSiteUICoroutine()
        {
            Coroutine coroutine = StartCoroutine(UISiteDiceShowBar.AnimateUpdateUI(AnimateUpdateTotalPoint));
            yield return coroutine;
        }

        public void UpdateTotalPoint()
        {
            // Writes the value at once, while AnimateUpdateTotalPoint below animates toward the
            // same number.
            _textTotalPoint.SetText(_roleEntity.TotalPoint.ToString());
        }

        public void AnimateUpdateTotalPoint()
        {
            _textTotalPoint.AnimateIntText(_roleEntity.TotalPoint);
        }

        private void SetDefaultTotalPoint()
        {
            _textTotalPoint.SetText(0.ToString());
        }

        private void UpdateHpUI(bool forceUpdate = false)
        {
            // The maximum is only reassigned when forced or when it differs beyond float
            // tolerance; the current value is always written. Example: MaxValue 100 and MaxHp 120
            // sets the maximum to 120, then Value to Hp.
            if (forceUpdate || !Mathf.Approximately(_hpBar.MaxValue, _role.MaxHp))
            {
                _hpBar.MaxValue = _role.MaxHp;
            }
            _hpBar.Value = _role.Hp;
        }

        public Coroutine AnimateSiteDice(UISiteDiceInfo uiSiteDiceInfo, AnimationHelper.OnAnimationComplete onAnimationComplete)
        {
            // Plays the "Cast" state on the given slot and hands back its coroutine;
            // onAnimationComplete is passed through unchanged.
            return uiSiteDiceInfo.PlayAnimation("Cast", onAnimationComplete);
        }

        public Coroutine PlayTotalPointAnimation()
        {
            return _textTotalPoint.PlayAnimation("Anima");
        }

        void HandleHpChange(object sender, AttributeChangeEventArgs args)
        {
            // The sender and args are ignored; any HP change re-reads both MaxHp and Hp from the
            // role.
            UpdateHpUI(false);
        }

        public void HideSiteDice(int index)
        {
            // The index is not range-checked, so an out-of-range index throws from the indexer.
            _uiSiteDiceShowBar.SiteDiceInfos[index].Show(false);
        }

        public IEnumerator AnimateHideDiceCoroutine(UISiteDiceInfo siteDiceInfo)
        {
            return this._uiSiteDiceShowBar.AnimateHideDiceCoroutine(siteDiceInfo);
        }

        public bool IsAllDiceHide()
        {
            // Returns true when there are no slots at all, as well as when every slot is hidden.
            foreach (var item in _uiSiteDiceShowBar.SiteDiceInfos)
            {
                if (item.IsVisible())
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Pairs passives with icon slots by index. Example: 2 passives and 3 slots binds and shows
        /// slots 0 and 1 and hides slot 2. With 4 passives and 3 slots, the fourth logs an error
        /// and is dropped, and the second loop starts at 4, so it hides nothing.
        /// </summary>
        void LoadPassiveAbilityIcons()
        {
            var passives = _roleEntity.RoleState.PassiveAbilities;
            for (int i = 0; i < passives.Count; i++)
            {
                if (i >= _uiPassiveAbilityIcons.Count)
                {
                    Debug.LogError("You Passive Ability is more than 3");
                    break;
                }
                BasePassiveAbility passive = _roleEntity.RoleState.PassiveAbilities[i];
                var iconCmpt = _uiPassiveAbilityIcons[i];
                iconCmpt.SetIcon(passive.Icon);
                // Binding goes both ways: the icon knows its ability and the ability knows its
                // icon.
                iconCmpt.BindAbility(passive);
                passive.BindUI(iconCmpt);
                iconCmpt.Show(true);
            }
            for (int i = passives.Count; i < _uiPassiveAbilityIcons.Count; i++)
            {
                _uiPassiveAbilityIcons[i].Show(false);
            }
        }

        void LoadActiveAbilityIcon()
        {
            // Only the first active ability's icon is used. The button may be unassigned, which
            // the null-conditional call skips.
            if (_roleEntity.RoleState.ActiveAbilities.Count == 0) return;

            _uiActiveAbilityButton?.SetIcon(_roleEntity.RoleState.ActiveAbilities[0].Icon);
        }

        public Coroutine ShowDefense(bool visible = true, bool force = false)
        {
            // With force, the root's active state is set at once and no animation runs.
            if (force)
            {
                _defenseRoot.gameObject.SetActive(visible);
                return null;
            }

            // Showing a hidden root activates it at once. Hiding a visible root plays "Hide" on
            // the root's Animator and deactivates it when that finishes, returning that coroutine.
            // A request for the state the root is already in does nothing and returns null.
            if (!IsDefenseVisible() && visible)
            {
                _defenseRoot.gameObject.SetActive(true);
            }
            else if (IsDefenseVisible() && !visible)
            {
                Animator animator = _defenseRoot.GetComponent<Animator>();
                return animator.PlayAnimation("Hide", () =>
                {
                    _defenseRoot.gameObject.SetActive(false);
                });
            }

            return null;
        }

        public bool IsDefenseVisible()
        {
            // Uses activeSelf, so the result reflects the root's own flag even when a parent is
            // inactive.
            return _defenseRoot.gameObject.activeSelf;
        }

        public void ShowDialogue(bool visible = true)
        {
            _uiTipsDialogue.Show(visible);
        }

        public Coroutine AnimateHideDialogue(Action endAction)
        {
            return _uiTipsDialogue.AnimateHideDialogue(endAction);
        }

        public void SetDialogueContent(string content)
        {
            _uiTipsDialogue.SetContent(content);
        }

        public void SetDialogueClickListener(Action onClick)
        {
            // Assignment replaces any earlier listener rather than adding to it.
            _uiTipsDialogue.OnClick = onClick;
        }
    }
}
