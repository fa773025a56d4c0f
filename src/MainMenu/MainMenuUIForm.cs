/*
 * Base class for main menu forms: each subclass reports its FormName, reaches the form manager
 * through a cached property and closes through it.
 */
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.GameFramework.UI;

namespace RensaNix.SyreTia.MainMenu
{
    public abstract class MainMenuUIForm : BaseUIForm
    {
        private MainMenuUIFormManager _manager;
        public abstract string FormName {get;}

        protected MainMenuUIFormManager MainMenuUIFormManager
        {
            get
            {
                // The lookup runs on first use and again only while the field is null.
                if (_manager == null)
                {
                    _manager = GameManagerEntry.GetManager<MainMenuUIFormManager>();
                }
                return _manager;
            }
        }

        protected virtual void Start()
        {

        }

        public void Close()
        {
            // This form is not passed in, so the manager decides which form closes.
            MainMenuUIFormManager.CloseUIForm();
        }
    }
}
