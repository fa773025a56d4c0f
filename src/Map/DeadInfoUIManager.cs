/*
 * Runs the death screen. When opened, it writes a summary of level, round and survival time, and
 * fills a scroll list with an icon for every unlocked equipment, taken from a shared image pool.
 * Components are found by child path in Awake and managers are fetched in Start, so
 * SetWindowActive needs Start to have run first. The two buttons leave the screen in different
 * ways: Go resets heritage, level, map stage and unlocked equipment and asks for a fresh load,
 * while Hold clears the equipment bar, the pack and event carry-over, then shows the loading
 * screen and the rebirth animation. Both return the pooled icons and run the stored close callback
 * once.
 */
using RensaNix.SyreTia.GameFramework.Base;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using RensaNix.SyreTia.GameFramework.Res;
using RensaNix.SyreTia.Item.Equipment;
using System;
using RensaNix.SyreTia.GameFramework;
using I2.Loc;
using RensaNix.SyreTia.Procedure.Main;
namespace RensaNix.SyreTia.Map
{
    /// <summary>
    /// 死亡信息UI
    /// </summary>
    public class DeadInfoUIManager : GameManagerComponent
    {
        /// <summary>
        /// 通用回调委托
        /// </summary>
        protected EndAction _cb;
        /// <summary>
        /// 图片简单对象池
        /// </summary>
        private GameObject _simpleImage;
        /// <summary>
        /// 其它相关的字符串
        /// </summary>
        private TextMeshProUGUI _otherText;
        /// <summary>
        /// 已解锁装备的容器
        /// </summary>
        private Transform _equipContainer;
        /// <summary>
        /// 重开
        /// </summary>
        private Button _go;
        /// <summary>
        /// 直接继承
        /// </summary>
        private Button _hold;
        //===================引用
        /// <summary>
        /// 地图管理器
        /// </summary>
        private BoardManager boardM;
        private Player playerM;
        /// <summary>
        /// 建造UI管理器
        /// </summary>
        private BuildUpUIManager buildUIM;
        private MainProcedureManager mainProcedureM;
        private LoadingUIManager loadUIM;

        protected override void Awake()
        {
            base.Awake();
            // These paths are fixed child names under this object; renaming any of them makes
            // Awake fail with a null reference.
            _otherText = transform.Find("Panel/Bg/Info/OtherText").
                GetComponent<TextMeshProUGUI>();
            _equipContainer = transform.Find("Panel/Bg/Bg/Scroll View/Viewport/Content");
            _go = transform.Find("Panel/Bg/Go").GetComponent<Button>();
            // Go starts over through SetWindowNative; Hold continues through SetWindowNativeHold.
            _go.onClick.AddListener(SetWindowNative);
            _hold = transform.Find("Panel/Bg/Hold").GetComponent<Button>();
            _hold.onClick.AddListener(SetWindowNativeHold);
            // The icon template pool is the first child of a scene object named SimpleImagePool;
            // if that object is absent, Awake throws.
            _simpleImage = GameObject.Find("SimpleImagePool").transform.GetChild(0).gameObject;
        }

        private void Start()
        {
            boardM = GameManagerEntry.GetManager<BoardManager>();
            playerM = GameDef.Get.Player;
            buildUIM = GameManagerEntry.GetManager<BuildUpUIManager>();
            mainProcedureM = GameManagerEntry.GetManager<MainProcedureManager>();
            loadUIM = GameManagerEntry.GetManager<LoadingUIManager>();
        }

        /// <summary>
        /// 设置其它文本
        /// </summary>
        private void SetOtherText()
        {
            //回合数
            int roundIndex = boardM.GetCurrentPath();
            //开始游戏到现在的秒数
            int dayTier = SyreTia.GameFramework.LoadSave.LoadSave.Instance.UpdateAllSeconds(false);
            //存活时间
            int liveTime = dayTier;
            //当前Level
            int currentRegressionTimes = playerM.Level;
            TimeSpan timeSpan = TimeSpan.FromSeconds(liveTime);

            string totalTime = string.Empty;
            // Only nonzero parts are appended, each followed by its localized unit: 3725 seconds
            // gives 1 hour, 2 minutes and 5 seconds, 3600 gives only the hour part, and 0 seconds
            // leaves the string empty.
            if (timeSpan.Hours > 0)
            {
                totalTime = $"{totalTime}{timeSpan.Hours}{ScriptLocalization.Map_DeadInfo_Time.Hour}";
            }
            if (timeSpan.Minutes > 0)
            {
                totalTime = $"{totalTime}{timeSpan.Minutes}{ScriptLocalization.Map_DeadInfo_Time.Minute}";
            }
            if (timeSpan.Seconds > 0)
            {
                totalTime = $"{totalTime}{timeSpan.Seconds}{ScriptLocalization.Map_DeadInfo_Time.Second}";
            }

            Debug.Log($" round: {roundIndex}" + $"LiveTime: {liveTime}" + $" level: {currentRegressionTimes}");

            // Level is zero-based, so level 0 is shown as 1.
            _otherText.text = string.Format(ScriptLocalization.Data_MapInScript_DeadInfoUIManager.DeadInfo, currentRegressionTimes + 1, roundIndex, totalTime);
        }

        /// <summary>
        /// 设置装备解锁的tt
        /// </summary>
        private void SetEquipsUnlockTT()
        {
            var allEquips = playerM.GetUnlockEquip();
            foreach (var item in allEquips)
            {
                // Each unlocked item takes a fresh object from the pool, and nothing here empties
                // the container, so the exit methods must return these objects before the screen
                // is filled again.
                GameObject image = _simpleImage.GetComponent<SimpleObjectPool>().GetObject(new Vector3(0,0,0));
                image.transform.SetParent(_equipContainer, false);
                image.transform.GetChild(0).GetComponent<Image>().sprite = item.Icon;
            }
        }

        /// <summary>
        /// 设置显示隐藏
        /// </summary>
        /// <param name="func">关闭时回调</param>
        public void SetWindowActive(EndAction func)
        {
            // A second open while visible is ignored, so the first callback and list stay until a
            // button closes the window.
            if (gameObject.activeSelf == false)
            {
                _cb = func;
                SetOtherText();
                SetEquipsUnlockTT();
                gameObject.SetActive(true);
            }
        }
        /// <summary>
        /// 直接继承
        /// </summary>
        public void SetWindowNativeHold()
        {
            //重置装备，清理死亡信息中的简单对象池中使用的游戏物体
            for (int i = _equipContainer.childCount - 1; i >= 0; i--)
            {
                // Walking from the last child down keeps the remaining indices valid if returning
                // an object detaches it from the container.
                _equipContainer.GetChild(i).GetComponent<PooledObject>().pool.ReturnObject(_equipContainer.GetChild(i).gameObject);
            }
            if (_cb != null)
            {
                // The callback is cleared after it runs, so a later close cannot repeat it.
                _cb();
                _cb = null;
            }
            //清理装备栏中东西，不需要重置，在OnEnter中会重新添加就得东西，如果添加的是有空格的的会发生意想不到的偏差
            GameManagerEntry.GetManager<EquipBarUIManager>().CleanAllCells();
            //清理背包里面的东西，相当于重置
            GameManagerEntry.GetManager<PackListUIManager>().CleanAllCells();
            //清理事件的继承
            GameManagerEntry.GetManager<EventManager>().CleanEventContinue();
            //不重新读条，相当于继承
            mainProcedureM.ProcedureOwner.blackboard.SetValue("HoldAfterDead", true);
            //设置死亡界面隐藏
            gameObject.SetActive(false);
            //设置加载条界面活动
            loadUIM.SetWindowActive();
            //添加重生动画
            GameDef.Get.PlayerUI.SetRebirthAnim();
        }

        /// <summary>
        /// 设置重新开始的窗口，不适用于已解锁阶段的重置
        /// </summary>
        public void SetWindowNative()
        {
            //进行灵魂回归的遗产重置
            GameDef.Get.InitHeritageIns(false);
            //进行人物重置
            playerM.Level = 0;
            //地图阶段重置
            buildUIM.SetAfterDead(true);
            //数据存储，存储之前和重置之后的数据变化
            SyreTia.GameFramework.LoadSave.LoadSave.Instance.SaveAfterDead();
            //清理已解锁的装备
            playerM.ClearUnlockEquip();

            //重置装备，清理死亡信息中的简单对象池中使用的游戏物体
            for (int i = _equipContainer.childCount - 1; i >= 0; i--)
            {
                // Order matters here: heritage, level and map stage are reset before SaveAfterDead
                // is called, unlocked equipment is cleared only after it, and then the icons go
                // back to their pool as in Hold.
                _equipContainer.GetChild(i).GetComponent<PooledObject>().pool.ReturnObject(_equipContainer.GetChild(i).gameObject);
            }
            if (_cb != null)
            {
                _cb();
                _cb = null;
            }

            //重新读条
            mainProcedureM.ProcedureOwner.blackboard.SetValue("HoldAfterDead", false);

            // Unlike Hold, this path does not open the loading screen or the rebirth animation
            // itself; it only sets HoldAfterDead to false and hides.
            gameObject.SetActive(false);
        }
    }
}
