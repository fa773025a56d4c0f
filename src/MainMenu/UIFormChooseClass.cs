/*
 * Drives the main menu's class selection screen. On each entry it rebuilds a ClassChooseData per
 * cached class, clears the selection and refreshes the per-class widgets. Those widgets read the
 * data back through GetClassChooseData and record ability picks through SetActiveAbility. Pressing
 * Go plays an animation and asks for overwrite confirmation when a save exists. It then fades in a
 * blocking image, writes the chosen class and ability into a reset save, and loads the Main scene.
 * The screen also shows role purchase prompts and a buy-all button depending on IAP state.
 */
using DG.Tweening;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Ability.Active;
using RensaNix.SyreTia.Data;
using RensaNix.SyreTia.Data.Class;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.GameFramework.IAP;
using RensaNix.SyreTia.GameFramework.LoadSave;
using RensaNix.SyreTia.GameFramework.Template;
using RensaNix.SyreTia.Load;
using RensaNix.SyreTia.Utility;

namespace RensaNix.SyreTia.MainMenu
{
    public class UIFormChooseClass : MainMenuUIForm
    {
        /// <summary>
        /// Per-class state for this screen: the class data, its position in the list, the chosen
        /// ability index, and the active abilities built from the data.
        /// </summary>
        public class ClassChooseData
        {
            public int ClassIndex;
            public int AbilityIndex;
            public ClassData Data;
            public List<BaseActiveAbility> ActiveAbilities;

            /// <summary>
            /// Data must be set first. Builds one active ability per entry of Data.ActiveAbilities
            /// through AbilityManager, casting each Id to ActiveAbilityType and applying its max
            /// level, start level and parameters.
            /// </summary>
            public void Init()
            {
                ActiveAbilities = new List<BaseActiveAbility>();
                var abilityManager = GameManagerEntry.GetManager<AbilityManager>();

                foreach (var levelValueData in Data.ActiveAbilities)
                {
                    var activeAbility = abilityManager.CreateActiveAbility((ActiveAbilityType)levelValueData.Id);
                    activeAbility.MaxLevel = levelValueData.MaxLevel;
                    activeAbility.CurrentLevel = levelValueData.StartLevel;
                    activeAbility.ParseParameters(levelValueData.Parameters);
                    ActiveAbilities.Add(activeAbility);
                }
            }
        }

        #region CONSTS
        public override string FormName { get; } = MainMenuConsts.UIFormName.ChooseClass;
        #endregion

        #region MEMBERS
        [SerializeField] Animator _switchPageAnimator;
        [SerializeField] Animator _uiAnimator;
        [SerializeField] List<UIInteractChooseClass> _uiInteractChooses;
        [SerializeField] Animator _animator;
        [SerializeField] GameObject _abilityTips;
        [SerializeField] Image _imageBlock;
        [SerializeField] UIFormConfirmPurchase _uiFormConfirmPurchase;

        Transform _classRoot;
        Button[] _buttonClasses;
        Button _buttonBack;
        Button _buttonGo;
        Button _btnPurchaseAll;

        UIWidgetButton _widgetButtonBack;
        UIWidgetButton _widgetButtonGo;

        Transform _widgetPurchaseAllRoot;

        /// <summary>
        /// Position of the selected class, or -1 for none; -1 keeps the Go button non-interactable.
        /// </summary>
        int _chooseIndex = -1;

        List<ClassChooseData> _classChooseDatas;
        #endregion

        #region MONOBEHAVIOUR_METHOD
        void Awake()
        {
            // Widgets are located by child name, so these names must match the hierarchy.
            _classRoot = transform.RecursiveFind("ClassRoot");
            _buttonClasses = _classRoot.Find("Class").GetComponentsInChildren<Button>();

            _buttonBack = transform.RecursiveFind("Back").GetComponent<Button>();
            _buttonGo = transform.RecursiveFind("Go").GetComponent<Button>();

            _btnPurchaseAll = transform.RecursiveFind("BtnPurchaseAll").GetComponent<Button>();

            _widgetButtonBack = new UIWidgetButton(_buttonBack);
            _widgetButtonBack.SetTextInteractableColorAlpha(0.2f);

            _widgetButtonGo = new UIWidgetButton(_buttonGo);
            _widgetButtonGo.SetTextInteractableColorAlpha(0.2f);

            _widgetPurchaseAllRoot = transform.RecursiveFind("PurchaseAll_f");

            _buttonBack.onClick.AddListener(GoBack);
            // CheckNewGame is passed as the completion callback of the Go animation, so the save
            // check waits for the animation.
            _buttonGo.onClick.AddListener(() =>
            {
                PlayButtonAnimation("Go", CheckNewGame);
            });

            _btnPurchaseAll.onClick.AddListener(PurchaseAll);

            for (int i = 0; i < _buttonClasses.Length; i++)
            {
                // Copies the loop variable so that each lambda captures its own index, because a
                // for loop's variable is shared across iterations.
                int index = i;
                _buttonClasses[i].onClick.AddListener(() =>
                {
                    ChooseClass(index);
                });
            }
        }
        #endregion

        #region CLASS_METHOD
        /// <summary>
        /// Starts the page and UI animations towards the main menu, and closes this form when the
        /// Back animation completes.
        /// </summary>
        public void GoBack()
        {
            _switchPageAnimator.Play("ToMainMenu");
            _uiAnimator.Play("Show");

            _animator.PlayAnimation("Back", Close);
        }
        #endregion

        protected override void OnEnter()
        {
            base.OnEnter();

            HideAbilityTips();
            // Data is loaded before ChooseDefaultClass and RefreshUI because the widgets read it.
            // The selection resets to none on every entry.
            LoadClassData();

            ChooseDefaultClass();
            RefreshUI();

            _uiFormConfirmPurchase.Hide();

            UpdatePurchaseAllBtn();
        }

        private void HideAbilityTips()
        {
            _abilityTips.SetActive(false);
        }

        private void CheckChooseClass()
        {
            _widgetButtonGo.SetInteractable(_chooseIndex != -1);
        }

        private void LoadClassData()
        {
            _classChooseDatas = new List<ClassChooseData>();

            // The list position becomes ClassIndex, following the enumeration order of
            // ClassCache.Values; AbilityIndex starts at 0.
            var classCache = GameManagerEntry.GetManager<DataManager>().ClassCache.Values.ToList();
            for (int i = 0; i < classCache.Count; i++)
            {
                var classChooseData = new ClassChooseData
                {
                    ClassIndex = i,
                    AbilityIndex = 0,
                    Data = classCache[i]
                };

                classChooseData.Init();
                _classChooseDatas.Add(classChooseData);
            }
        }

        private void RefreshUI()
        {
            _uiInteractChooses.ForEach(ui => ui.InitClassUI());
        }

        private void CheckNewGame()
        {
            // A new game starts at once; otherwise the overwrite prompt must be confirmed first.
            if (SingletonBehaviour<LoadSave>.Instance.IfNewGame())
            {
                StartGame();
            }
            else
            {
                ShowConfirm();
            }
        }

        private void ShowConfirm()
        {
            // OnConfirm is assigned after the form opens. This order works because OnConfirm is
            // only invoked when Yes is clicked.
            MainMenuUIFormManager.OpenUIForm(MainMenuConsts.UIFormName.ConfirmOverwrite);
            UIFormConfirmOverwrite confirmOverwriteForm = MainMenuUIFormManager.GetUIForm(MainMenuConsts.UIFormName.ConfirmOverwrite) as UIFormConfirmOverwrite;
            confirmOverwriteForm.OnConfirm = StartGame;
        }

        private void StartGame()
        {
            // The block image fades to opaque over 0.75 s before the save is touched, and the rest
            // of the work runs in OnComplete.
            _imageBlock.gameObject.SetActive(true);
            Color targetColor = _imageBlock.color;
            targetColor.a = 1;
            DOTween.To(() => _imageBlock.color, color => _imageBlock.color = color, targetColor, 0.75f)
                .OnComplete(() =>
                {
                    // The reset comes before UpdatePlayerInfo, so the chosen role data is written
                    // onto the defaulted save.
                    SingletonBehaviour<LoadSave>.Instance.ResetToDefault();

                    _imageBlock.gameObject.SetActive(false);

                    var classes = GameManagerEntry.GetManager<DataManager>().ClassCache;
                    // Indexes ClassCache directly with _chooseIndex, while the ability index comes
                    // from _classChooseDatas at the same position.
                    var currClass = classes[_chooseIndex];

                    Debug.Log("Load Game Ability:" + _classChooseDatas[_chooseIndex].AbilityIndex);
                    var archiveRoleData = currClass.ToArchiveRoleData(_classChooseDatas[_chooseIndex].AbilityIndex);
                    SingletonBehaviour<LoadSave>.Instance.UpdatePlayerInfo(archiveRoleData);

                    // Opens Loading with hideCurrentUI set to true, which hides the current top
                    // form, and then loads the Main scene.
                    GameManagerEntry.GetManager<MainMenuUIFormManager>().OpenUIForm(MainMenuConsts.UIFormName.Loading, true);
                    SingletonBehaviour<LoadManager>.Instance.Load("Main");
                });
        }

        private void ChooseDefaultClass()
        {
            ChooseClass(-1);
        }

        /// <summary>
        /// Highlights only the widget at index, so -1 or an out-of-range index highlights none.
        /// Then updates whether Go is interactable.
        /// </summary>
        public void ChooseClass(int index)
        {
            _chooseIndex = index;
            for (int i = 0; i < _uiInteractChooses.Count; i++)
            {
                _uiInteractChooses[i].HighlightChoose(index == i);
            }

            CheckChooseClass();
        }

        /// <summary>
        /// Stores the ability pick that StartGame later passes to ToArchiveRoleData; classIndex
        /// must be a valid list position.
        /// </summary>
        public void SetActiveAbility(int classIndex, int abilityIndex)
        {
            _classChooseDatas[classIndex].AbilityIndex = abilityIndex;
        }

        public ClassChooseData GetClassChooseData(int index)
        {
            return _classChooseDatas[index];
        }

        private void PlayButtonAnimation(string animationName)
        {
            // Restarts the state from normalized time 0; layer -1 lets Unity pick the first state
            // with that name.
            _animator.Play(animationName, -1, 0);
        }

        private void PlayButtonAnimation(string animationName, AnimationHelper.OnAnimationComplete onComplete)
        {
            _animator.PlayAnimation(animationName, onComplete);
        }

        public void ShowPurchaseConfirm(int roleIndex)
        {
            // Set before Show so that the confirm panel's Yes handler buys the right role.
            _uiFormConfirmPurchase.RoleIndex = roleIndex;
            _uiFormConfirmPurchase.Show();
        }

        public void UpdatePurchaseAllBtn()
        {
            _uiInteractChooses.ForEach(ui => ui.RefreshRolePurchase());

            // If any of the three single roles is already enabled, buy-all is hidden. Only when
            // none is enabled is it shown, with either a price or a login-failure message.
            if (IAPManager.Role1Enable ||
                IAPManager.Role2Enable ||
                IAPManager.Role3Enable)
            {
                _widgetPurchaseAllRoot.gameObject.SetActive(false);
            }
            else
            {
                _widgetPurchaseAllRoot.gameObject.SetActive(true);
                var txt = _btnPurchaseAll.GetComponentInChildren<TextMeshProUGUI>();
                if (SingletonBehaviour<IAPManager>.Instance.IsInitialized())
                {
                    // The price from GetRoleCost(4) is inserted into the localized format string,
                    // and only when IAP reports that it is initialized.
                    txt.text = string.Format(I2.Loc.ScriptLocalization.UI_Purchase.PurchaseAll, SingletonBehaviour<IAPManager>.Instance.GetRoleCost(4));
                }
                else
                {
                    txt.text = I2.Loc.ScriptLocalization.UI_Purchase.LoginFailTips;
                }
            }
        }

        public void PurchaseAll()
        {
            SingletonBehaviour<IAPManager>.Instance.BuyRoleAll(OnPurchaseAllFinish);
        }

        /// <summary>
        /// Refreshes whatever the result, so the buttons are also re-synced after a failed
        /// purchase.
        /// </summary>
        private void OnPurchaseAllFinish(bool result)
        {
            UpdatePurchaseAllBtn();
        }
    }
}
