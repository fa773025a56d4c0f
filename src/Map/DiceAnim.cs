/*
 * Receives animation events: each public method is called at a point in an animation clip and
 * passes that moment on to a UI manager, the player, the player UI, or this object. Start caches
 * the player from GameDef and the managers from GameManagerEntry, so events using those fields
 * must fire after Start. The player UI handlers look up GameDef.Get.PlayerUI on each call.
 */
using UnityEngine;
using UnityEngine.UI;
using RensaNix.SyreTia.GameFramework.Base;

namespace RensaNix.SyreTia.Map
{
    public class DiceAnim : MonoBehaviour
    {
        void Start()
        {
            playerM = GameDef.Get.Player;
            itemTipUIM = GameManagerEntry.GetManager<ItemTipUIManager>();
            buildUIM = GameManagerEntry.GetManager<BuildUpUIManager>();
            showUIM = GameManagerEntry.GetManager<ShowItemUIManager>();
            mainEventUIM = GameManagerEntry.GetManager<MainEventUIManager>();
            shopUIM = GameManagerEntry.GetManager<ShopUIManager>();
        }
        public void StartHighLight()
        {
            playerM.StartHighLight();
        }
        public void CloseMainEvent()
        {
            mainEventUIM.SetWindowNative();
            shopUIM.SetWindowNative();
        }
        public void CloseDiceAnim()
        {
            GameDef.Get.PlayerUI.SetDiceAnimNative();
        }
        public void CloseExclamMark()
        {
            GameDef.Get.PlayerUI.SetExclamAnimNative();
        }
        public void PlayerDead()
        {
            GameDef.Get.PlayerUI.DeadEnd();
        }
        public void CloseHpUpDown()
        {
            GameDef.Get.PlayerUI.CloseHpUpDown();
        }
        public void CloseSvUpDown()
        {
            GameDef.Get.PlayerUI.CloseSvUpDown();
        }
        public void ShowItem()
        {
            itemTipUIM.End();
        }
        public void CloseItemTips()
        {
            itemTipUIM.SetWindowNative();
        }
        public void CloseSelectUI()
        {
            itemTipUIM.SelectUI.Close();
        }
        public void CloseBuildUpUI()
        {
            buildUIM.GoEnd();
        }
        /// <summary>
        /// Sets the Close trigger on this object's own Animator rather than closing the window
        /// directly.
        /// </summary>
        public void CloseAnimStartSelectUIPrefab()
        {
            transform.GetComponent<Animator>().SetTrigger("Close");
        }
        public void CloseSelectUIPrefab()
        {
            // Needs a SelectUIPrefab on the parent; the window is closed with argument 0.
            transform.parent.GetComponent<SelectUIPrefab>().SetWindowNative(0);
        }
        public void CloseFadeInOutTips()
        {
            // Returns this object to the pool it came from instead of destroying it, so it needs a
            // PooledObject component.
            transform.GetComponent<PooledObject>().pool.ReturnObject(gameObject);
        }
        public void CloseShowItem()
        {
            showUIM.SetWindowNative();
        }
        public void ChangePlayer()
        {
            buildUIM.SetPlayerInfo();
        }
        //移除下落动画
        public void CloseDropAnim()
        {
            // Only deactivates this object; it stays in the scene.
            gameObject.SetActive(false);
        }
        private Player playerM;
        private ItemTipUIManager itemTipUIM;
        private BuildUpUIManager buildUIM;
        private ShowItemUIManager showUIM;
        private MainEventUIManager mainEventUIM;
        private ShopUIManager shopUIM;
    }
}
