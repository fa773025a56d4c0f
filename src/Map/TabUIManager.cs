/*
 * Tab panel whose three toggles choose between role info, story collection and achievements. Awake
 * finds the toggles and the three sub-windows under TabPanel. Start gets the other managers and
 * closes the panel on player idle, death and show-cell events. Opening and closing call EnterOther
 * and LeaveOther on ControlDayTime only when the shop, item display, main event and reward map
 * windows are all inactive.
 */
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.Map;
using UnityEngine;
using UnityEngine.UI;

namespace RensaNix.SyreTia.Map
{
    public class TabUIManager : GameManagerComponent
    {
        private Toggle _tabOne;
        private Toggle _tabTwo;
        private Toggle _tabThree;

        RoleInfoUIManager _roleUIM;
        StoryCollectUIManager _storyUIM;
        AchieveCollectUIManager _acUIM;

        ShowItemUIManager showUIM;
        MainEventUIManager mainUIM;
        RewardMapUIManager rewardMapUIM;
        ShopUIManager shopUIM;

        ControlDayTime controlM;

        protected override void Awake()
        {
            base.Awake();

            _tabOne = transform.Find("TabPanel/TabContainer/TabOne").GetComponent<Toggle>();
            _tabTwo = transform.Find("TabPanel/TabContainer/TabTwo").GetComponent<Toggle>();
            _tabThree = transform.Find("TabPanel/TabContainer/TabThree").GetComponent<Toggle>();

            _roleUIM = transform.Find("TabPanel/RoleInfoUI").GetComponent<RoleInfoUIManager>();
            _storyUIM = transform.Find("TabPanel/StoryCollect").GetComponent<StoryCollectUIManager>();
            _acUIM = transform.Find("TabPanel/Achievement").GetComponent<AchieveCollectUIManager>();
        }

        /// <summary>
        /// Other managers are fetched in Start, which Unity runs after Awake for objects active at
        /// load.
        /// </summary>
        void Start()
        {
            controlM = GameManagerEntry.GetManager<ControlDayTime>();
            showUIM = GameManagerEntry.GetManager<ShowItemUIManager>();
            mainUIM = GameManagerEntry.GetManager<MainEventUIManager>();
            rewardMapUIM = GameManagerEntry.GetManager<RewardMapUIManager>();
            shopUIM = GameManagerEntry.GetManager<ShopUIManager>();

            // The event's argument is discarded; any idle event closes the panel.
            GameDef.Get.Player.OnSendIdleEvtAction += (_)=>
            {
                CloseTab();
            };

            GameDef.Get.Player.OnDeadAction += CloseTab;
            GameDef.Get.Player.ShowCellAction += CloseTab;
        }

        public void ToggleTabUI()
        {
            if(gameObject.activeSelf)
            {
                CloseTab();
            }
            else
            {
                // EnterOther is skipped when another listed window is already open.
                if(!shopUIM.gameObject.activeSelf && 
                    !showUIM.IfActiveSelf() && 
                    !mainUIM.gameObject.activeSelf && 
                    !rewardMapUIM.gameObject.activeSelf)
                {
                    controlM.EnterOther();
                }

                gameObject.SetActive(true);

                // Toggles are checked in order and the first one on wins; if none is on, only the
                // panel itself is shown.
                if(_tabOne.isOn)
                {
                    _roleUIM.OpenRoleUI();
                    _storyUIM.SetWindowNative();
                    _acUIM.SetWindowNative();
                }
                else if(_tabTwo.isOn)
                {
                    _roleUIM.CloseRoleUI();
                    _storyUIM.SetWindowActive();
                    _acUIM.SetWindowNative();
                }
                else if(_tabThree.isOn)
                {
                    _roleUIM.CloseRoleUI();
                    _storyUIM.SetWindowNative();
                    _acUIM.SetWindowActive();
                }
            }
        }

        public void CloseTab()
        {
            if(!shopUIM.gameObject.activeSelf && 
                !showUIM.IfActiveSelf() && 
                !mainUIM.gameObject.activeSelf && 
                !rewardMapUIM.gameObject.activeSelf)
            {
                // Uses the same four-window check as ToggleTabUI, so LeaveOther runs only when
                // none of those windows is open.
                controlM.LeaveOther();
            }
            // Role UI is closed explicitly; the story and achievement windows stay as they are and
            // are hidden with the panel.
            _roleUIM.CloseRoleUI();
            gameObject.SetActive(false);
        }
    }
}
