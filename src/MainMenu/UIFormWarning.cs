/*
 * Finds the TextWarning text anywhere below the form during Init, using RecursiveFind, and keeps
 * it in _textWarning; nothing else in this class reads it.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.GameFramework.LoadSave;
using RensaNix.SyreTia.GameFramework.Template;
using RensaNix.SyreTia.Utility;

namespace RensaNix.SyreTia.MainMenu
{
    public class UIFormWarning : MainMenuUIForm
    {
        public override string FormName { get; } = MainMenuConsts.UIFormName.Warning;

        private TextMeshProUGUI _textWarning;

        public override void Init()
        {
            _textWarning = transform.RecursiveFind("TextWarning").GetComponent<TextMeshProUGUI>();
        }
    }
}
