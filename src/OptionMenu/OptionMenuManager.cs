/*
 * Drives the option menu from the keyboard. Start caches the form manager, TabUIManager,
 * PassInfoUIManager and FaithUIManager, and hides every option form. Each frame, Escape closes the
 * highest-priority open panel, or toggles the option menu when none is open. ToggleOptions works
 * on the form manager's stack, so it steps back one level rather than closing everything.
 */
using UnityEngine;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.GameFramework.LoadSave;
using RensaNix.SyreTia.GameFramework.Template;
using RensaNix.SyreTia.Map;
using RensaNix.SyreTia.OptionMenu.UI;
using RensaNix.SyreTia.Role;

namespace RensaNix.SyreTia.OptionMenu
{
    /// <summary>
    /// 选项菜单管理
    /// </summary>
    public class OptionMenuManager : GameManagerComponent
    {
        /// <summary>
        /// UI 窗口管理器
        /// </summary>
        private OptionMenuUIFormManager _uiFormManager;
        /// <summary>
        /// 背包 UI 管理器
        /// </summary>
        private TabUIManager _tabUIManager;
        /// <summary>
        /// 【道具信息】UI 管理器
        /// </summary>
        private PassInfoUIManager _passInfoUIManager;
        /// <summary>
        /// 党性 UI 管理器
        /// </summary>
        private FaithUIManager _faithUIManager;

        private void Start()
        {
            _uiFormManager = GameManagerEntry.GetManager<OptionMenuUIFormManager>();
            _tabUIManager = GameManagerEntry.GetManager<TabUIManager>();
            _passInfoUIManager = GameManagerEntry.GetManager<PassInfoUIManager>();
            _faithUIManager = GameManagerEntry.GetManager<FaithUIManager>();
            
            // Every form is initialised and hidden here, before any OpenUIForm call relies on its
            // controls.
            _uiFormManager.InitAllUIForm();
        }

        private void Update()
        {
            // ESC 优先级
            // 背包 > 道具信息 > 党性 > 选项菜单
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                // Only one panel closes per key press; the option menu is toggled only when the
                // tab, item-info and faith panels are all inactive.
                if (_tabUIManager.gameObject.activeSelf)
                    _tabUIManager.CloseTab();
                else if (_passInfoUIManager.gameObject.activeSelf)
                    _passInfoUIManager.SetWindowNative();
                else if (_faithUIManager.gameObject.activeSelf)
                    _faithUIManager.SetWindowNative();
                else
                    ToggleOptions();
            }
        }

        /// <summary>
        /// 激活/关闭选项菜单
        /// </summary>
        public void ToggleOptions()
        {
            // CloseUIForm pops only the top form, so with Settings open over the menu this returns
            // to the menu, and a second press closes it.
            if (_uiFormManager.CurrentUIForm != null)
            {
                _uiFormManager.CloseUIForm();
            }
            else
            {
                _uiFormManager.OpenUIForm(OptionMenuConsts.OptionMenuUIFormName.OptionMenu);
            }
        }
    }
}
