/*
 * Base for windows in the option menu stack. Each reports a FormName that the form manager matches
 * when opening. Close and OpenUIForm pass through to that manager to pop the current window or
 * push the next one.
 */
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.GameFramework.UI;

namespace RensaNix.SyreTia.OptionMenu.UI
{
    /// <summary>
    /// 选项菜单 UI 窗口
    /// </summary>
    public abstract class OptionMenuUIForm : BaseUIForm
    {
        /// <summary>
        /// 选项菜单管理
        /// </summary>
        protected OptionMenuUIFormManager _optionMenuUIFormManager;

        public abstract string FormName { get; }

        protected virtual void Start()
        {
            // Close, OpenUIForm and IsTopUIForm use this reference, so they need Start to have
            // run; subclasses that override Start must call this one.
            _optionMenuUIFormManager = GameManagerEntry.GetManager<OptionMenuUIFormManager>();
        }

        /// <summary>
        /// 返回上一级
        /// </summary>
        public void Close()
        {
            _optionMenuUIFormManager.CloseUIForm();
        }

        /// <summary>
        /// 打开下一级窗口
        /// </summary>
        /// <param name="uiFormName">下一级窗口的名称</param>
        public void OpenUIForm(string uiFormName)
        {
            _optionMenuUIFormManager.OpenUIForm(uiFormName);
        }

        /// <summary>
        /// 是否是最上层的窗口
        /// </summary>
        public bool IsTopUIForm()
        {
            return _optionMenuUIFormManager.IsTopUIForm(this);
        }
    }
}
