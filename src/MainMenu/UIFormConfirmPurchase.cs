/*
 * A purchase confirmation panel, shown and hidden by toggling its GameObject rather than through
 * the form stack. UIFormChooseClass sets RoleIndex and shows the panel. Yes buys that role through
 * IAPManager. When the purchase callback arrives, the panel hides and the choose-class screen
 * refreshes its purchase buttons.
 */
using UnityEngine;
using UnityEngine.UI;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.GameFramework.IAP;
using RensaNix.SyreTia.GameFramework.Template;

namespace RensaNix.SyreTia.MainMenu
{
    public class UIFormConfirmPurchase : MonoBehaviour
    {
        /// <summary>
        /// Not serialized, so it holds only the value set at runtime by ShowPurchaseConfirm.
        /// </summary>
        [System.NonSerialized]
        public int RoleIndex;

        [SerializeField] Button _btnYes;
        [SerializeField] Button _btnNo;

        private void Awake()
        {
            _btnYes.onClick.AddListener(PurchaseRole);
            _btnNo.onClick.AddListener(Hide);
        }

        private void PurchaseRole()
        {
            // Only 1, 2 and 3 start a purchase; any other value does nothing and leaves the panel
            // open.
            switch (RoleIndex)
            {
                case 1:
                    SingletonBehaviour<IAPManager>.Instance.BuyRole1(OnPurchaseFinish);
                    break;
                case 2:
                    SingletonBehaviour<IAPManager>.Instance.BuyRole2(OnPurchaseFinish);
                    break;
                case 3:
                    SingletonBehaviour<IAPManager>.Instance.BuyRole3(OnPurchaseFinish);
                    break;
            }
        }

        private void OnPurchaseFinish(bool success)
        {
            // Hides whether or not the purchase succeeded.
            Hide();

            var uiFormManager = GameManagerEntry.GetManager<MainMenuUIFormManager>();
            var chooseClassUI = (UIFormChooseClass)uiFormManager.GetUIForm(MainMenuConsts.UIFormName.ChooseClass);
            chooseClassUI.UpdatePurchaseAllBtn();
        }

        public void Show()
        {
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

    }
}
