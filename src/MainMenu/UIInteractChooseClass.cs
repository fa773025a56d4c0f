/*
 * Drives one class slot on the main-menu class selection screen. Each slot is bound by _index to
 * one class, and it sends touch gestures to the shared UIFormChooseClass, which holds the
 * per-class choice data, including the selected active ability. Tapping the class either chooses
 * it or, when the class is not yet available, asks the form to show a purchase confirmation.
 * Tapping the ability cycles through the class's active abilities if saved unlock data allows it,
 * and a long press shows the ability's description while held. InitClassUI fills text, icon,
 * portrait texture and purchase tip from the form's data, using references that Awake caches, so
 * it must run after Awake.
 */
using UnityEngine;
using DigitalRubyShared;
using TMPro;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.GameFramework.LoadSave;
using RensaNix.SyreTia.Utility;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using RensaNix.SyreTia.Audio;
using RensaNix.SyreTia.Data;
using RensaNix.SyreTia.Data.Class;
using RensaNix.SyreTia.Battle;
using RensaNix.SyreTia.Battle.Utility;
namespace RensaNix.SyreTia.MainMenu{
    public class UIInteractChooseClass : MonoBehaviour
    {
        /// <summary>
        /// Index of this class in DataManager.ClassCache, also the key for the form's choice data,
        /// ability unlock and purchase flags; 0 is always available, 1 to 3 map to Role1Enable to
        /// Role3Enable.
        /// </summary>
        [SerializeField]
        private int _index;

        /// <summary>
        /// World position the ability tooltip root is moved to each time it is shown.
        /// </summary>
        [SerializeField]
        private Transform _centerPoint;

        [SerializeField]
        private Transform _uiTipsRoot;

        [SerializeField]
        private UIFormChooseClass _uiFormChooseClass;

        [SerializeField]
        private Transform _activeAbilityModel;
        [SerializeField]
        private Animator _animator;

        [SerializeField]
        private SpriteRenderer _highlightClassSprite;
        [SerializeField]
        private SpriteRenderer _highlightAbilitySprite;

        [SerializeField]
        private SpriteRenderer _chooseClassSprite;

        [SerializeField]
        private TextMeshProUGUI _textBugTips;
        
        /// <summary>
        /// Found by child name in Awake rather than assigned in the Inspector.
        /// </summary>
        private SpriteRenderer _abilityIcon;
        private TextMeshProUGUI _textInfo;

        /// <summary>
        /// Reused by every LoadClassImage call so setting the texture changes this renderer only,
        /// without creating a material instance.
        /// </summary>
        private MaterialPropertyBlock _materialPropertyBlock;

        private UIChooseClassTips _uiChooseClassTips;
        /// <summary>
        /// Pairs the tooltip root with the text under its "TipsAbility" child so refreshes don't
        /// repeat the lookup.
        /// </summary>
        private class UIChooseClassTips
        {
            public Transform Root;
            public TextMeshProUGUI Text;
        }
        /// <summary>
        /// The gesture handlers and InitClassUI all rely on these cached references, so none of
        /// them may run before Awake.
        /// </summary>
        void Awake(){
            _abilityIcon = transform.RecursiveFind("Icon").GetComponent<SpriteRenderer>();
            _textInfo = transform.RecursiveFind("TextInfo").GetComponent<TextMeshProUGUI>();
            _materialPropertyBlock = new MaterialPropertyBlock();
            _uiChooseClassTips = new UIChooseClassTips{
                Root = _uiTipsRoot,
                Text = _uiTipsRoot.RecursiveFind("TipsAbility").GetComponentInChildren<TextMeshProUGUI>()
            };

        }
        // Use this for initialization
        void Start () {
            HighlightChoose(false);
            HighlightActiveAbility(false);
            HighlightClass(false);
        }

        /// <summary>
        /// Acts only on the Ended state, so one tap triggers one choice; the sound plays whether
        /// the class was chosen or the purchase prompt was shown.
        /// </summary>
        public void OnClassTap(GestureRecognizer gesture){
            if(gesture.State == GestureRecognizerState.Ended)
            {
                Debug.Log("OnClassTap");
                bool isActive = false;
                // Any index outside 0 to 3 leaves isActive false and falls through to the purchase
                // prompt.
                switch (_index)
                {
                    case 0: 
                        isActive = true;
                        break;
                    case 1: 
                        isActive = RensaNix.SyreTia.GameFramework.IAP.IAPManager.Role1Enable;
                        break;
                    case 2:
                        isActive = RensaNix.SyreTia.GameFramework.IAP.IAPManager.Role2Enable;
                        break;
                    case 3:
                        isActive = RensaNix.SyreTia.GameFramework.IAP.IAPManager.Role3Enable;
                        break;
                }
                if (isActive) {
                    ChooseClass();
                } else {
                    ShowPurchaseConfirm();
                }
                
                AudioManager audioManager = GameManagerEntry.GetManager<AudioManager>();
                audioManager.PlaySoundEffect("Battle_SFX_Tishi");
            }
        }
        /// <summary>
        /// Reaches the form through MainMenuUIFormManager by name instead of the serialized
        /// _uiFormChooseClass, then asks it to show the purchase confirmation for this slot's
        /// index.
        /// </summary>
        void ShowPurchaseConfirm() {
            MainMenuUIFormManager mainMenuUIFormManager = GameManagerEntry.GetManager<MainMenuUIFormManager>();
 
            UIFormChooseClass uIFormChooseClass = (UIFormChooseClass)mainMenuUIFormManager.GetUIForm(MainMenuConsts.UIFormName.ChooseClass);
            uIFormChooseClass.ShowPurchaseConfirm(_index);
        }
        public void HighlightClass(bool highlight){
            _highlightClassSprite.gameObject.SetActive(highlight);
        }
        public void HighlightActiveAbility(bool highlight){
            _highlightAbilitySprite.gameObject.SetActive(highlight);
        }
        public void ChooseClass(){
            _uiFormChooseClass.ChooseClass(_index);
        }

        public void HighlightChoose(bool highlight){
            _chooseClassSprite.gameObject.SetActive(highlight);
        }

        /// <summary>
        /// Only the Ended state switches the ability, so the Began and other states of the same tap
        /// do nothing.
        /// </summary>
        public void OnTap(GestureRecognizer gesture){
            if(gesture.State == GestureRecognizerState.Ended)
            {
                Debug.Log("OnTap:" + _index);
                SwitchActiveAbility();
            }
        }

        /// <summary>
        /// Began shows the tooltip and highlight, Ended hides both; other states are ignored, so
        /// the tooltip stays up for the whole press.
        /// </summary>
        public void OnLongPress(GestureRecognizer gesture){
            
            switch (gesture.State)
            {
                case GestureRecognizerState.Began: 
                    {
                        ShowActiveAbilityTips();
                        HighlightActiveAbility(true);
                    }
                    break;
                case GestureRecognizerState.Ended: 
                    {
                        HideActiveAbilityTips();
                        HighlightActiveAbility(false);
                    }
                    break;
            }
        }


        /// <summary>
        /// A locked ability returns before the animation, so nothing changes. Otherwise the index
        /// wraps: with 3 abilities and AbilityIndex 1 the next is (1+1)%3 = 2, and from 2 it is
        /// (2+1)%3 = 0.
        /// </summary>
        public void SwitchActiveAbility(){
            var unlockInfo = LoadSave.Instance.LoadUnlock();
            bool unlocked = unlockInfo.AbilityIsUnLock(_index);
            if(!unlocked){
                return;
            }
            // 播放切换动画
            _animator.Play("Switch", -1, 0);
            var classCache = GameManagerEntry.GetManager<DataManager>().ClassCache;
            var classData = classCache[_index];
            var chooseData = _uiFormChooseClass.GetClassChooseData(_index);
            int abilityIndex = (chooseData.AbilityIndex + 1) % classData.ActiveAbilities.Count;
            // The new index is written to the form first, because both refresh calls below read it
            // back through GetClassChooseData.
            _uiFormChooseClass.SetActiveAbility(_index, abilityIndex);
            // 刷新tips

            RefreshActiveAbilityTips();
            RefreshAbilityIcon();
            
        }

        /// <summary>
        /// Updates the text even when the tooltip is hidden, so it is already current the next time
        /// it is shown.
        /// </summary>
        void RefreshActiveAbilityTips(){

            var chooseData = _uiFormChooseClass.GetClassChooseData(_index);
            _uiChooseClassTips.Text.text = chooseData.ActiveAbilities[chooseData.AbilityIndex].Description;
        }

        public void ShowActiveAbilityTips(){
            Vector3 size = _activeAbilityModel.GetComponent<Collider>().bounds.size;
            // The tooltip is moved before it is activated, so it appears at the center point
            // straight away.
            _uiChooseClassTips.Root.position = _centerPoint.position;
            _uiChooseClassTips.Root.gameObject.SetActive(true);
            RefreshActiveAbilityTips();
        }

        public void HideActiveAbilityTips(){
            _uiChooseClassTips.Root.gameObject.SetActive(false);
        }

        public void RefreshAbilityIcon(){
            var chooseData = _uiFormChooseClass.GetClassChooseData(_index);
            Sprite icon = chooseData.ActiveAbilities[chooseData.AbilityIndex].Icon;
            _abilityIcon.sprite = icon;
        }

        /// <summary>
        /// Reads everything from the form's choice data for _index, so that data must exist before
        /// this is called.
        /// </summary>
        public void InitClassUI(){
            // 讲数据设置到UI和模型上
            var chooseData = _uiFormChooseClass.GetClassChooseData(_index);
            
            _textInfo.text = FormatClassInfo(chooseData.Data);

            // 能力图标
            RefreshAbilityIcon();

            // 贴图
            LoadClassImage();

            RefreshRolePurchase();
        }
        /// <summary>
        /// Handles indices 1 to 3 only; index 0 leaves the purchase tip as it is. The tip's parent
        /// is visible only while the role flag is false. The price is shown only once IAPManager is
        /// initialized, and the login-fail text otherwise. When the role is enabled the else branch
        /// also runs, but its parent is hidden.
        /// </summary>
        public void RefreshRolePurchase(){
            switch(_index){
                case 1: 
                    _textBugTips.transform.parent.gameObject.SetActive(!RensaNix.SyreTia.GameFramework.IAP.IAPManager.Role1Enable);
                    if(GameFramework.IAP.IAPManager.Instance.IsInitialized() && !RensaNix.SyreTia.GameFramework.IAP.IAPManager.Role1Enable){
                        _textBugTips.text = string.Format(I2.Loc.ScriptLocalization.UI_Purchase.PurchaseOneRole, GameFramework.IAP.IAPManager.Instance.GetRoleCost(_index));
                    } else {
                        _textBugTips.text = I2.Loc.ScriptLocalization.UI_Purchase.LoginFailTips;
                    }
                    break;
                case 2:
                    _textBugTips.transform.parent.gameObject.SetActive(!RensaNix.SyreTia.GameFramework.IAP.IAPManager.Role2Enable);
                    if(GameFramework.IAP.IAPManager.Instance.IsInitialized() && !RensaNix.SyreTia.GameFramework.IAP.IAPManager.Role2Enable){
                        _textBugTips.text = string.Format(I2.Loc.ScriptLocalization.UI_Purchase.PurchaseOneRole, GameFramework.IAP.IAPManager.Instance.GetRoleCost(_index));
                    } else {
                        _textBugTips.text = I2.Loc.ScriptLocalization.UI_Purchase.LoginFailTips;
                    }
                    break;
                case 3:
                    _textBugTips.transform.parent.gameObject.SetActive(!RensaNix.SyreTia.GameFramework.IAP.IAPManager.Role3Enable);
                    if(GameFramework.IAP.IAPManager.Instance.IsInitialized() && !RensaNix.SyreTia.GameFramework.IAP.IAPManager.Role3Enable){
                        _textBugTips.text = string.Format(I2.Loc.ScriptLocalization.UI_Purchase.PurchaseOneRole,GameFramework.IAP.IAPManager.Instance.GetRoleCost(_index));
                    } else {
                        _textBugTips.text = I2.Loc.ScriptLocalization.UI_Purchase.LoginFailTips;
                    }
                    break;
            }
        }

        /// <summary>
        /// Fills the localized template in this order: name, hp, initial armor, attack, then crit
        /// passed through FloatToPercent.
        /// </summary>
        string FormatClassInfo(ClassData data){
            return string.Format(I2.Loc.ScriptLocalization.UI_Start_ChooseClass.ChooseClass_ClassInfo,
                    data.Name, data.Hp, data.InitArmor, data.Attack, 
                    RensaNix.SyreTia.Battle.Utility.ProbabilityUtility.FloatToPercent(data.Crit, 2, true));
        }

        void LoadClassImage(){

            var chooseData = _uiFormChooseClass.GetClassChooseData(_index);

            // PlayerTexture is looked up on every call rather than cached in Awake.
            MeshRenderer _playerRenderer = transform.RecursiveFind("PlayerTexture").GetComponent<MeshRenderer>();
            // Reads the renderer's current block first, so other properties already set on it
            // survive and only "_tex" is replaced.
            _playerRenderer.GetPropertyBlock(_materialPropertyBlock);
            _materialPropertyBlock.SetTexture("_tex", chooseData.Data.Image);
            _playerRenderer.SetPropertyBlock(_materialPropertyBlock);
        }
    }
}
