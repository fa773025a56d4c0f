using UnityEngine;
using System.Linq;
using System.Collections.Generic;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.GameFramework.UI;

namespace RensaNix.SyreTia.OptionMenu.UI
{
    /// <summary>
    /// 选项菜单 UI 窗口管理
    /// </summary>
    public class OptionMenuUIFormManager : GameManagerComponent
    {
        /// <summary>
        /// Every form the stack may open. Names must be unique: GetUIForm throws on duplicates,
        /// while OpenUIForm takes the first.
        /// </summary>
        [SerializeField]
        private List<OptionMenuUIForm> _uiForms;

        private OptionMenuUIForm _currentUIForm;

        /// <summary>
        /// The top of the stack is the visible form. Forms below are hidden, not removed, and
        /// reappear when the top is popped.
        /// </summary>
        private readonly Stack<OptionMenuUIForm> _uiStack = new Stack<OptionMenuUIForm>();

        /// <summary>
        /// Null exactly when the stack is empty.
        /// </summary>
        public OptionMenuUIForm CurrentUIForm => _currentUIForm;

        /// <summary>
        /// Call by <see cref="OptionMenuManager"/>
        /// </summary>
        public void InitAllUIForm()
        {
            foreach (OptionMenuUIForm uiForm in _uiForms)
            {
                // Init runs before the first Hide, so each form's controls are found and wired
                // even if it is never shown.
                uiForm.Init();
                uiForm.Hide(false);
            }
        }

        /// <summary>
        /// 打开空间窗口
        /// </summary>
        /// <param name="uiFormName">打开控件的名称</param>
        public void OpenUIForm(string uiFormName)
        {
            OptionMenuUIForm selectUIForm = _uiForms.FirstOrDefault(uiForm => uiForm.FormName.Equals(uiFormName));
            // An unknown name is logged and leaves the stack unchanged.
            if (selectUIForm == null)
            {
                Debug.LogError("Can not find " + uiFormName);
                return;
            }

            // Hide current show UI form
            if (_uiStack.Count != 0)
            {
                OptionMenuUIForm currentUIForm = _uiStack.Peek();
                currentUIForm.Hide(false);
            }

            // Show next UI form
            _uiStack.Push(selectUIForm);
            // Opening a form already on the stack pushes it again, so it takes one more close to
            // leave it.
            _currentUIForm = selectUIForm;
            selectUIForm.Show();
        }

        /// <summary>
        /// 关闭当前窗口
        /// </summary>
        public void CloseUIForm()
        {
            // Closing with nothing open does nothing.
            if (_uiStack.Count != 0)
            {
                // Hide current show UI form
                OptionMenuUIForm uiForm = _uiStack.Peek();
                uiForm.Hide(false);
                // Pop current UI form
                _uiStack.Pop();

                // Resume next UI form if has
                if (_uiStack.Count != 0)
                {
                    // Set current UI form
                    _currentUIForm = _uiStack.Peek();
                    // Show 
                    _uiStack.Peek().Show();
                }
                else
                {
                    // Set current UI form null
                    _currentUIForm = null;
                }
            }
        }

        public bool IsTopUIForm(BaseUIForm uiForm)
        {
            return _currentUIForm != null && _currentUIForm == uiForm;
        }

        public OptionMenuUIForm GetUIForm(string uiFormName)
        {
            return _uiForms.Single(uiForm => uiForm.FormName == uiFormName);
        }
    }
}
