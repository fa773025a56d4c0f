/*
 * Runs the player's battle controls: the confirm and runaway buttons, the active-ability buttons,
 * the battle items, a confirm-death button, state tips, a control blocker and a crit indicator.
 * ActivateControllerUI and DeactivateControllerUI switch the whole set between usable and locked.
 * Activation reads each ability's availability from the entity stored by BindPlayer, so BindPlayer
 * must run first.
 */
using System;
using System.Collections.Generic;
using RensaNix.SyreTia.Battle.Utility;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.Procedure.Main;
using RensaNix.SyreTia.Role;
using RensaNix.SyreTia.UI.Widget;
using UnityEngine;
using UnityEngine.UI;
using RensaNix.SyreTia.Utility;

namespace RensaNix.SyreTia.UI
{
    public class UIFormPlayerController : MonoBehaviour
    {
        /// <summary>
        /// Drives the crit indicator from a value between 0 and 1: its text, fire scale, dust rate
        /// and light range. Its parts are found by name under the root in the constructor.
        /// </summary>
        private class UIFormCritTips
        {
            private GameObject _root;
            private TMPro.TextMeshProUGUI _text;
            private ParticleSystem _fireParticle;
            private ParticleSystem _dustParticle;
            private Light _light;

            public UIFormCritTips(GameObject root)
            {
                _root = root;
                _text = _root.transform.RecursiveFind("CritText").GetComponent<TMPro.TextMeshProUGUI>();
                _fireParticle = _root.transform.RecursiveFind("Fire").GetComponent<ParticleSystem>();
                _dustParticle = _root.transform.RecursiveFind("Dust").GetComponent<ParticleSystem>();
                _light = _root.transform.RecursiveFind("Pointlight").GetComponent<Light>();
            }

            /// <summary>
            /// Vector3.Lerp and Mathf.Lerp clamp t to 0–1, so the effects stop changing outside
            /// that range while the text shows the raw value. Example: crit 0.5 gives fire scale
            /// 1.325, dust 25 per second and light range 11. Each call also spawns a new "Fire2"
            /// effect under the root.
            /// </summary>
            public void SetCrit(float crit)
            {
                _text.text = ProbabilityUtility.FloatToPercent(crit, 2, true);
                Vector3 fireScaleMin = new Vector3(0.85f, 0.85f, 0.85f);
                Vector3 fireScaleMax = new Vector3(1.8f, 1.8f, 1.8f);
                _fireParticle.transform.localScale = Vector3.Lerp(fireScaleMin, fireScaleMax, crit);
                var dustEmission = _dustParticle.emission;
                dustEmission.rateOverTime = Mathf.Lerp(10, 40, crit);
                _light.range = Mathf.Lerp(7, 15, crit);

                // 特效 
                var poolManager = GameManagerEntry.GetManager<Map.GameFramework.Pool.PoolManager>();
                poolManager.Spawn("Fire2", _root.transform);
            }
        }
        
        [SerializeField]
        private UIHighLightButton _buttonConfirm;

        [SerializeField]
        private UIHighLightButton _buttonRunaway;

        [SerializeField]
        private List<UIActiveAbilityButton> _activeAbilityButtons;

        [SerializeField]
        private UIHandDiceSelectionBar _handDiceSelectionBar;

        [SerializeField]
        private UnityEngine.UI.Button _buttonConfirmDie;

        [SerializeField]
        private GameObject _objectPlayerStateTips;

        [SerializeField]
        private GameObject _objectCritTips;

        [SerializeField]
        private List<UIBattleInteractiveItem> _uiBattleItems;

        [SerializeField]
        private GameObject _objectBlockControl;

		[SerializeField]
		private Transform _uiBuffRoot;

		private RoleEntity _playerEntity;

        private UIFormCritTips _uiFormCritTips;

		public Transform UIBuffRoot { get { return _uiBuffRoot; }}
        public UIHighLightButton ButtonConfirm
        {
            get { return _buttonConfirm; }
        }

        public UIHighLightButton ButtonRunaway
        {
            get { return _buttonRunaway; }
        }

        public UIHandDiceSelectionBar HandDiceSelectionBar
        {
            get { return _handDiceSelectionBar; }
        }

        public List<UIActiveAbilityButton> ActiveAbilityButtons
        {
            get { return _activeAbilityButtons; }
        }

        public List<UIBattleInteractiveItem> UIBattleItems
        {
            get { return _uiBattleItems; }
        }

        private void Awake()
        {
            _uiFormCritTips = new UIFormCritTips(_objectCritTips);
        }

        /// <summary>
        /// Each call adds another click listener, so binding twice sends "ConfirmDie" twice per
        /// click. The button starts hidden.
        /// </summary>
        public void BindPlayer(RoleEntity roleEntity)
        {
            _playerEntity = roleEntity;
            _buttonConfirmDie.onClick.AddListener(() =>
            {
                var mpm = GameManagerEntry.GetManager<MainProcedureManager>();
                mpm.ProcedureOwner.SendEvent("ConfirmDie");
            });
            ShowConfirmDieButton(false);
        }

        private void DisableActiveAbilitiesUI()
        {
            _activeAbilityButtons.ForEach(ability =>
            {
                ability.LockInteractable = true;
                ability.DisableClick = true;
            });
        }

        private void EnableActiveAbilitiesUI()
        {
            _activeAbilityButtons.ForEach(ability =>
            {
                ability.LockInteractable = false;
                ability.DisableClick = false;
            });
        }

        public void RefreshActiveAbilitiesUI()
        {
            _activeAbilityButtons.ForEach(ability =>
            {
                ability.RefreshUI();
            });
        }

        /// <summary>
        /// Pairs buttons and abilities by index. If the counts differ, it logs an error and leaves
        /// every button's Interactable unchanged.
        /// </summary>
        private void UpdateActiveAbilitiesUI()
        {
            var actives = _playerEntity.RoleState.ActiveAbilities;

            if (_activeAbilityButtons.Count != actives.Count)
            {
                Debug.LogError($"UI Count:{_activeAbilityButtons.Count}, Ability Count:{actives.Count}");
                return;
            }

            for (var i = 0; i < _activeAbilityButtons.Count; i++)
            {
                _activeAbilityButtons[i].Interactable = actives[i].CanActivate;
            }
        }

        /// <summary>
        /// Locks are cleared first, so the per-ability Interactable values set next are not
        /// overridden by LockInteractable.
        /// </summary>
        public void ActivateControllerUI()
        {
            EnableActiveAbilitiesUI();
            UpdateActiveAbilitiesUI();
            ButtonConfirm.Interactable = true;
            ButtonConfirm.EnableHighLight = true;
            ButtonConfirm.PlayAnimation("Enable");
			UIBattleItems.ForEach(uiBattleItem => 
			{
				uiBattleItem.Interactive = true;
			});
        }

        public void DeactivateControllerUI()
        {
            DisableActiveAbilitiesUI();
            ButtonConfirm.Interactable = false;
            // Turns off any current highlight before highlighting is disabled.
            ButtonConfirm.HighLight(false);
            ButtonConfirm.EnableHighLight = false;
            ButtonConfirm.PlayAnimation("Disable");
			UIBattleItems.ForEach(uiBattleItem => 
			{
				uiBattleItem.Interactive = false;
			});
		}

        public void ShowConfirmDieButton(bool visible)
        {
            // Toggles the button's parent, so its whole container appears or disappears.
            _buttonConfirmDie.transform.parent.gameObject.SetActive(visible);
        }

        public void EnablePlayerStateTips(bool enableTips)
        {
            _objectPlayerStateTips.SetActive(enableTips);
        }

        /// <summary>
        /// Each call spawns one more pooled fire effect under the crit tips.
        /// </summary>
        public void SetCritTips(float crit)
        {
            _uiFormCritTips.SetCrit(crit);
        }

        public void EnableBlockControl(bool enable)
        {
            _objectBlockControl.SetActive(enable);
        }
    }
}
