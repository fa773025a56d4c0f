/*
 * A modal overwrite confirmation. Entering the form shows a shield and the dialog. Yes invokes the
 * OnConfirm callback set by the caller and No skips it; both then hide the dialog and close the
 * form.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using RensaNix.SyreTia.Utility;

namespace RensaNix.SyreTia.MainMenu
{
    public class UIFormConfirmOverwrite : MainMenuUIForm
    {
        public override string FormName { get; } = MainMenuConsts.UIFormName.ConfirmOverwrite;

        /// <summary>
        /// Never cleared here, so a later Yes invokes whatever callback was last assigned.
        /// </summary>
        public Action OnConfirm;

        Image _imageShield;
        GameObject _uiConfirmRoot;
        Button _buttonYes;
        Button _buttonNo;

        void Awake()
        {
            _imageShield = transform.RecursiveFind("Shield").GetComponent<Image>();
            _uiConfirmRoot = transform.RecursiveFind("Confirm").gameObject;
            _buttonYes = _uiConfirmRoot.transform.RecursiveFind("ButtonYes").GetComponent<Button>();
            _buttonNo = _uiConfirmRoot.transform.RecursiveFind("ButtonNo").GetComponent<Button>();

            _buttonYes.onClick.AddListener(() =>
            {
                // The callback runs before the form closes; when it is null, Yes simply closes the
                // form.
                OnConfirm?.Invoke();

                HideConfirmUI();
            });
            _buttonNo.onClick.AddListener(HideConfirmUI);
        }

        protected override void OnEnter()
        {
            base.OnEnter();
            ShowConfirmUI();
        }

        private void ShowConfirmUI()
        {
            _imageShield.gameObject.SetActive(true);
            _uiConfirmRoot.SetActive(true);
        }

        private void HideConfirmUI()
        {
            _imageShield.gameObject.SetActive(false);
            _uiConfirmRoot.SetActive(false);

            Close();
        }
    }
}
