/*
 * Runs board events that arrive as flat float lists and keeps the events that last over several
 * rounds. SetEvents stores a lead-in sentence and the list. PlayEvent splits the list at
 * Utils.SplitNum into groups, where each group's first number is a RoleEventEnum and the rest are
 * its parameters, and hands each group to SetEvent. SetEvent either applies the group at once
 * through EventNow or wraps it in an EventContinue kept in EventSave, then queues its description
 * for a dialog that is shown 0.2 s later. The end callback travels with each event: EventNow
 * reports through bEnd whether it has already passed end to another window or called it, and the
 * dialog receives end only when it has not. Start has to run before any event is played, because
 * every manager reference used here is cached there.
 */
using DG.Tweening;
using I2.Loc;
using Sirenix.OdinInspector;
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UniRx;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;
using RensaNix.SyreTia.Battle;
using RensaNix.SyreTia.Data;
using RensaNix.SyreTia.Data.Event;
using RensaNix.SyreTia.Data.Item;
using RensaNix.SyreTia.Data.Monster;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.GameFramework.Christina;
using RensaNix.SyreTia.GameFramework.LoadSave;
using RensaNix.SyreTia.GameFramework.Template;
using RensaNix.SyreTia.Item.Equipment;
using RensaNix.SyreTia.Map.Battle.Item;
using RensaNix.SyreTia.Map.GameFramework.Pool;
using RensaNix.SyreTia.Role;
using RensaNix.SyreTia.Utility;

using RensaNix.SyreTia.UI;

namespace RensaNix.SyreTia.Map
{
    /// <summary>
    /// Holds the per-run event state (EventSave, the random-event pool, the pending sentences)
    /// along with the scene objects and manager references that the event handlers drive.
    /// </summary>
    public class EventManager : GameManagerComponent
    {
        /// <summary>
        /// Looks up two scene objects by name and keeps the first child of each. If either object
        /// is missing from the scene, GameObject.Find returns null and the transform access throws.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();

            _flySpritePool = GameObject.Find("FlySpritePool").transform.GetChild(0).gameObject;
            ContinueSprite = GameObject.Find("ContinueEventImage").transform.GetChild(0).gameObject;
        }

        /// <summary>
        /// Raised by DetectRecoverHp with the RecoverHp buff id, after one of those items has been
        /// removed from the pack.
        /// </summary>
        public event Action<int> OnUseLowerThanARecoverHp;

        /// <summary>
        /// Raised in the AvoidNegativeEvents case with the buff id, and only when the pack actually
        /// held the item that was consumed.
        /// </summary>
        public event Action<int> OnUseAvoidNegativeEvents;

        /// <summary>
        /// A public delegate field, not an event, so any caller can overwrite it. EventNow invokes
        /// it whenever RandomEvent rolls into a negative event.
        /// </summary>
        public Action OnEnterNegativeEvt;

        /// <summary>
        /// Checked only in the MainEvent shop branch. When several handlers are subscribed, only
        /// the last handler's CurseResult is used, as with any multicast Func. The branch invokes
        /// it a second time to read Params[0], so every handler runs twice during that check.
        /// </summary>
        public event Func<CurseResult> OpenShopFunc;

        public List<Sprite> ContinueEventsSpritesPos;
        public List<Sprite> ContinueEventsSpritesNeg;

        /// <summary>
        /// Child object of "FlySpritePool" whose SimpleObjectPool supplies the sprite that flies
        /// out in AddNewMainEvent.
        /// </summary>
        private UnityEngine.GameObject _flySpritePool;
        /// <summary>
        /// Awake overwrites this with the first child of "ContinueEventImage", so anything assigned
        /// in the inspector is lost at runtime.
        /// </summary>
        public GameObject ContinueSprite;
        /// <summary>
        /// 旋转砖块精灵
        /// </summary>
        public Sprite FlyMainEventSprite;

        /// <summary>
        /// Events that are still running. Entries come from SetEvent for types above GetDiceToCard
        /// and from the EventNow cases that create Attack, Crit or ArmorContinue events. Entries
        /// leave through CheckAndCleanEventList or CleanEventContinue, and the list is written and
        /// read by Save and Load.
        /// </summary>
        [SerializeField]
        public List<EventContinue> EventSave = new List<EventContinue>();

        /// <summary>
        /// Ids of non-negative random events that have not been drawn yet. The pool is refilled
        /// only once it is empty, so every id in a list is drawn once before any id repeats.
        /// </summary>
        private List<int> _randomEvtPool = new List<int>();

        /// <summary>
        /// Manager references from here down are filled in Start. Both moveUIM and movingUIM
        /// receive the same GetManager&lt;MovingUIManager&gt;() result.
        /// </summary>
        private Player playerM;

        private ChristinaManager christinaM;

        private DialogUIManager dialogUIM;

        private MainEventUIManager mainUIM;
        private ShopUIManager shopUIM;

        private PackListUIManager packUIM;

        private MovingUIManager movingUIM;

        private ShowItemUIManager showUIM;

        private DataManager dataM;

        private BoardManager boardM;

        private RewardManager rewardM;

        private RewardMapUIManager rewardMapUIM;

        private MovingUIManager moveUIM;

        private ControlDayTime controlM;

        /// <summary>
        /// Sentences for the next dialog. PlayEvent creates the list and SetEvent appends to it, so
        /// SetEvent needs PlayEvent to have run at least once before it is called.
        /// </summary>
        private List<string> _curSentences;

        /// <summary>
        /// 当前的事件列表
        /// </summary>
        private float[] _eventList;

        /// <summary>
        /// Lead-in text set by SetEvents. The first SetEvent call that follows adds it ahead of its
        /// own description and then clears it, so only the first group of a PlayEvent gets the
        /// lead-in.
        /// </summary>
        private string _senBefore;

        /// <summary>
        /// Unity calls Start after Awake and before the first frame. Events played before then
        /// would find every cached manager still null.
        /// </summary>
        private void Start()
        {
            this.playerM = GameDef.Get.Player;
            this.christinaM = GameManagerEntry.GetManager<ChristinaManager>();
            this.dialogUIM = GameManagerEntry.GetManager<DialogUIManager>();
            this.mainUIM = GameManagerEntry.GetManager<MainEventUIManager>();
            this.shopUIM = GameManagerEntry.GetManager<ShopUIManager>();
            this.packUIM = GameManagerEntry.GetManager<PackListUIManager>();
            this.showUIM = GameManagerEntry.GetManager<ShowItemUIManager>();
            this.dataM = GameManagerEntry.GetManager<DataManager>();
            this.boardM = GameManagerEntry.GetManager<BoardManager>();
            this.rewardM = GameManagerEntry.GetManager<RewardManager>();
            this.rewardMapUIM = GameManagerEntry.GetManager<RewardMapUIManager>();
            this.moveUIM = GameManagerEntry.GetManager<MovingUIManager>();
            this.controlM = GameManagerEntry.GetManager<ControlDayTime>();
            this.movingUIM = GameManagerEntry.GetManager<MovingUIManager>();
        }

        /// <summary>
        /// Linear search by reference for the first saved event bound to obj. Returns null when no
        /// entry matches or when EventSave is empty.
        /// </summary>
        public EventContinue EventContinueExist(GameObject obj)
        {
            foreach (EventContinue e in EventSave)
            {
                if (e.obj == obj)
                {
                    return e;
                }
            }
            return null;
        }

        /// <summary>
        /// Clean only the value
        /// </summary>
        public void CleanEventContinueValue()
        {
            // Resets each entry's value but keeps every entry in EventSave.
            EventSave.ForEach(x => x.CleanValueOnly());
        }

        /// <summary>
        /// Clean Event and its References
        /// </summary>
        public void CleanEventContinue()
        {
            // Each entry releases its own event data first, and only then is the list emptied, so
            // no entry is dropped before it has been cleaned.
            EventSave.ForEach(x => x.CleanEvent());
            EventSave.Clear();
        }

        /// <summary>
        /// Build save data
        /// </summary>
        public List<EventContinueSave> Save()
        {
            // One save record per entry, in EventSave order. An empty list produces an empty
            // result, never null.
            List<EventContinueSave> evts = new List<EventContinueSave>();
            EventSave.ForEach(x => evts.Add(x.Save()));
            return evts;
        }

        /// <summary>
        /// A null argument is ignored. Records are appended to whatever EventSave already holds, so
        /// loading twice without CleanEventContinue in between duplicates the entries.
        /// </summary>
        public void Load(List<EventContinueSave> saves)
        {
            if (saves == null)
                return;

            // Each save record is rebuilt into a live EventContinue through the constructor that
            // takes a save record.
            saves.ForEach(x => EventSave.Add(new EventContinue(x)));
        }

        /// <summary>
        /// Inspector button that advances every saved event by one round. The loop runs backwards
        /// so that RemoveAt does not shift entries that have not been visited yet. An entry is
        /// dropped when its EventRoundCheck returns true.
        /// </summary>
        [FoldoutGroup("手动减一轮")]
        [Sirenix.OdinInspector.Button("手动减一轮")]
        public void CheckAndCleanEventList()
        {
            Debug.Log("#Continue# CheckAndClean");
            for (int i = EventSave.Count - 1; i >= 0; i--)
            {
                if (EventSave[i].EventRoundCheck())
                {
                    EventSave.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// 开始执行一次事件
        /// </summary>
        /// <param name="eventType"></param>
        /// <param name="param"></param>
        public void SetEvent(Action end, RoleEventEnum eventType, params float[] param)
        {
            //底下不显示的特殊情况
            bool bEnd = false;
            // Filled by EventNow or taken from the new EventContinue, and then passed to
            // Utils.FormatEvent for the description text.
            float value;
            int round;
            bool bShow = true;
            bool nothing = false;
            // The split depends on enum order: types declared up to GetDiceToCard are applied now,
            // and every later type becomes a lasting EventContinue that is stored in EventSave.
            if (eventType <= RoleEventEnum.GetDiceToCard)
            {
                value = EventNow(end, eventType, out bEnd, out bShow, out round, out nothing, param);
            }
            else
            {
                // The EventContinue constructor works out the applied value and how many rounds it
                // lasts from the raw parameters. Both are read back only to build the description.
                EventContinue e = new EventContinue(eventType, param);
                value = e.value;
                round = e.round;
                Debug.Log("value: " + value + "round: " + round);
                EventSave.Add(e);
            }

            // A lead-in that is empty or only whitespace adds no sentence.
            if (_senBefore != null && _senBefore.Trim() != string.Empty)
            {
                _curSentences.Add(_senBefore.Trim());
            }

            string desc = null;

            // The same colour is passed for both colour arguments. The nothing flag from EventNow
            // lets FormatEvent describe a roll that did not take effect.
            desc = Utils.FormatEvent(value, eventType, "#e1dac4", "#e1dac4", true, nothing);

            // A round of -1 means the event does not last. Any other value wraps the description
            // in the localized "keep for N rounds" format.
            if (round != -1)
            {
                desc = string.Format(ScriptLocalization.Data_MapInScript_EventManager.EventKeepFormat, desc, round);
            }

            // When bShow is false the event's own text is suppressed, but the lead-in sentence
            // added above still counts toward opening the dialog.
            if (desc != null)
            {
                if (bShow)
                {
                    _curSentences.Add(desc);
                    Debug.Log("#MainEvent# Add Desc: " + desc + " trim: " + desc.Trim());
                }
                
            }

            // The dialog opens 0.2 s later on a UniRx timer. _curSentences is read when the timer
            // fires, not when it is scheduled, so any sentences added in between are included.
            // When bEnd is true, end has already gone elsewhere and the dialog gets null.
            if (_curSentences.Count > 0)
            {
                Observable.Timer(TimeSpan.FromSeconds(0.2f)).Subscribe(_ =>
                {
                    this.dialogUIM.SetWindowActive(bEnd ? null : end, _curSentences.ToArray());
                });
            }
            else
            {
                // With nothing to show, end runs immediately, unless EventNow has already handed
                // it to another window or invoked it.
                if (!bEnd)
                {
                    end?.Invoke();
                    end = null;
                }
            }

            // Cleared in every case so that a later call does not repeat the lead-in.
            _senBefore = null;
        }

        /// <summary>
        /// Maps a level to its range of story ids, inclusive at both ends. For example, level 2
        /// checks 5200 through 5207. Any level other than 0 to 3 returns -1 without touching
        /// anything.
        /// </summary>
        public int AddMainEventAfterLevel(int level)
        {
            int id = -1;
            switch (level)
            {
                case 0:
                    id = AddNewMainEvent(5000, 5006);
                    break;
                case 1:
                    id = AddNewMainEvent(5100, 5106);
                    break;
                case 2:
                    id = AddNewMainEvent(5200, 5207);
                    break;
                case 3:
                    id = AddNewMainEvent(5300, 5305);
                    break;
            }
            return id;
        }

        /// <summary>
        /// Walks start..end inclusive and unlocks the first story id that has not been collected
        /// yet, then returns it. For example, with 5000 and 5001 already collected, the call (5000,
        /// 5006) unlocks and returns 5002. When every id is collected, it returns -1 and plays no
        /// animation.
        /// </summary>
        public int AddNewMainEvent(int start, int end)
        {
            //主事件flag触发
            for (int i = start; i <= end; i++)
            {
                if (!SingletonBehaviour<LoadSave>.Instance.Unlock.StoryCollectExist(i))
                {
                    SingletonBehaviour<LoadSave>.Instance.Unlock.AddStoryCollect(i);

                    //飞出动画
                    GameObject tmpsprite = _flySpritePool.GetComponent<SimpleObjectPool>().GetObject(mainUIM.transform.position);
                    tmpsprite.transform.localScale = new Vector3(2.5f, 2.5f, 2.5f);
                    tmpsprite.GetComponent<SpriteRenderer>().sprite = FlyMainEventSprite;
                    // Tweens the sprite for one second from the main event window to the role info
                    // button. The button position is read when the tween is created. On completion
                    // the sprite goes back to the pool it came from.
                    DOTween.To(() => mainUIM.transform.position, (x) =>
                    {
                        tmpsprite.transform.position = x;
                    }, moveUIM.GetRoleInfoButtonPos(), 1f).OnComplete(() =>
                    {
                        tmpsprite.GetComponent<PooledObject>().pool.ReturnObject(tmpsprite);
                    });

                    return i;
                }
            }

            return -1;
        }

        /// <summary>
        /// Rounds to two decimals with System.Math.Round, which defaults to banker's rounding. For
        /// example, 0.1234 gives 0.12 and 0.125 gives 0.12.
        /// </summary>
        public float FormatCrit(float value)
        {
            return (float)System.Math.Round(value, 2);
        }

        /// <summary>
        /// Fills the reward page from the given pool and switches control away from the board. It
        /// enables the pack and role info buttons while the page is open. OnHide is assigned, not
        /// added to, so it replaces any earlier hide handler on the page.
        /// </summary>
        private void CreateAReward(Action end, int pool)
        {
            UIRewardPage reward = rewardMapUIM.Reward;

            //玩家进入界面关闭控制界面      
            rewardM.CreateRewards(pool);
            reward.SetRewards(rewardM.RewardEntities);
            controlM.EnterOther();
            packUIM.EnableButtons();
            movingUIM.EnableRoleInfoButton();
            reward.Open();
            reward.OnHide = () =>
            {
                // Undoes every step taken before the page opened, and calls end only at that
                // point, so the event chain waits for the player to close the reward page.
                packUIM.DisableButtons();
                movingUIM.DisableRoleInfoButton();
                end?.Invoke();
                // end is captured by the closure, so clearing it stops a second OnHide from
                // running end again.
                end = null;
                controlM.LeaveOther();

            };
        }

        #region Public Methods
        /// <summary>
        /// Returns the live list itself, not a copy, so changes made by callers affect later
        /// RandomEvent draws.
        /// </summary>
        public List<int> RandomEvtPool => _randomEvtPool;
        #endregion

        /// <summary>
        /// 执行事件返回值
        /// </summary>
        /// <param name="eventType"></param>
        /// <param name="param"></param>
        private float EventNow(Action end, RoleEventEnum eventType, out bool bEnd, out bool bShow, out int round, out bool nothing, params float[] param)
        {
            // Compared against the CurseResult in the MainEvent shop branch.
            bool keep = true;
            float value = 0;

            //特殊情况
            bool endFirst = false;
            bool show = true;
            bool nothingB = false;
            // Stays at -1 unless a case creates a lasting EventContinue.
            int r = -1;
            switch (eventType)
            {
                case RoleEventEnum.Hp:
                    {
                        // The upper bound is param[1] + 1, matching how this class calls
                        // ZzRandom.Range(0, Count) for list indices, so both ends can be rolled.
                        // For example, params 5 and 10 give 5 through 10. The displayed value is
                        // what UpdateHp returns.
                        value = ZzRandom.Range((int)param[0], (int)(param[1] + 1));
                        value = this.playerM.UpdateHp((int)value);
                        break;
                    }
                case RoleEventEnum.HpPercent:
                    {
                        value = ZzRandom.Range(param[0], param[1]);
                        // A percentage of MaxHp, truncated toward zero. For example, MaxHp 40 with
                        // a roll of 0.02 gives 0.8, which truncates to 0 and is then forced to 1.
                        // A roll of exactly 0 becomes -1, because only a value greater than 0 maps
                        // to +1.
                        int t = (int)(christinaM.Player.MaxHp * value);
                        if (t == 0)
                        {
                            t = value > 0 ? 1 : -1;
                        }
                        value = this.playerM.UpdateHp(t);
                    }
                    break;
                case RoleEventEnum.MaxHp:
                    {
                        value = ZzRandom.Range((int)param[0], (int)(param[1] + 1));
                        // The endless bonus boosts only increases. The multiplier is rounded to
                        // two decimals: a HpUnlockAb[0] of 15 gives 1.15, so a roll of 10 becomes
                        // 11.5, and 11 is applied after the int cast.
                        if (EndlessHpMaxUpSwitch && value > 0)//增加异数血量上限
                        {
                            value *= (float)System.Math.Round((100f + GameDef.Get.EndlessParamIns.HpUnlockAb[0]) / 100f, 2);
                        }

                        // A gain raises max HP and also heals by the same amount through UpdateHp.
                        // A loss lowers only the base max, and current HP is not touched here.
                        if (value >= 0)
                        {
                            christinaM.Player.GetAttribute(AttributeName.Hp).BaseValue += (int)value;
                            value = this.playerM.UpdateHp((int)value);
                        }
                        else
                        {
                            christinaM.Player.GetAttribute(AttributeName.Hp).BaseValue += (int)value;
                        }
                    }
                    break;
                case RoleEventEnum.MaxHpPercent:
                    {
                        value = ZzRandom.Range(param[0], param[1]);
                        if (EndlessHpMaxUpSwitch && value > 0)//增加异数血量上限
                        {
                            value *= (float)System.Math.Round((100f + GameDef.Get.EndlessParamIns.HpUnlockAb[0]) / 100f, 2);
                        }
                        // The change is a fraction of MaxHp, with the same rule that forces a zero
                        // result to ±1 as in HpPercent. The displayed value is then overwritten
                        // with t, the max HP change, and not the UpdateHp result.
                        float t = christinaM.Player.MaxHp * value;
                        if ((int)t == 0)
                        {
                            t = value > 0 ? 1 : -1;
                        }
                        if (t >= 0)
                        {
                            christinaM.Player.GetAttribute(AttributeName.Hp).BaseValue += (int)t;
                            value = this.playerM.UpdateHp((int)t);
                        }
                        else
                        {
                            christinaM.Player.GetAttribute(AttributeName.Hp).BaseValue += (int)t;
                        }
                        value = t;
                    }
                    break;
                case RoleEventEnum.Starve:
                    {
                        value = ZzRandom.Range((int)param[0], (int)(param[1] + 1));
                        value = this.playerM.UpdateStarve((int)value);
                    }
                    break;
                case RoleEventEnum.Money:
                    {
                        value = ZzRandom.Range((int)param[0], (int)(param[1] + 1));
                        // Money changes by the rolled amount with no check against the current
                        // balance, unlike the Coin cases below.
                        this.playerM.Money += (int)value;
                    }
                    break;
                case RoleEventEnum.Armor:
                    {
                        value = ZzRandom.Range((int)param[0], (int)(param[1] + 1));
                        int tmp = (int)value;
                        // The armor change is also recorded as a permanent event value under the
                        // Armor key, so the Player keeps a tally of armor gained from events.
                        christinaM.Player.InitArmor += tmp;
                        this.playerM.AddForeverEventValue(RoleEventEnum.Armor, tmp);
                    }
                    break;
                case RoleEventEnum.AttackOnce:
                    {
                        value = ZzRandom.Range((int)param[0], (int)(param[1] + 1));
                        int tmp = (int)value;
                        this.christinaM.Player.GetAttribute(AttributeName.Attack).BaseValue += tmp;
                        this.playerM.AddForeverEventValue(RoleEventEnum.AttackOnce, tmp);
                    }
                    break;
                case RoleEventEnum.CritOnce:
                    {
                        // value keeps the raw roll for display, while the amount applied and
                        // recorded is the roll rounded to two decimals.
                        value = ZzRandom.Range(param[0], param[1]);
                        float tmp = this.FormatCrit(value);
                        this.christinaM.Player.GetAttribute(AttributeName.Crit).BaseValue += tmp;
                        this.playerM.AddForeverEventValue(RoleEventEnum.CritOnce, tmp);
                    }
                    break;
                case RoleEventEnum.ArmorPercent:
                    {
                        value = ZzRandom.Range(param[0], param[1]);
                        // A fraction of InitArmor with the same zero-to-±1 rule. For example,
                        // InitArmor 20 with a roll of 0.1 gives +2. It is recorded under the Armor
                        // key, the same key used by flat armor.
                        int tmp = (int)(christinaM.Player.InitArmor * value);
                        if (tmp == 0)
                        {
                            tmp = value > 0 ? 1 : -1;
                        }
                        christinaM.Player.InitArmor += tmp;
                        this.playerM.AddForeverEventValue(RoleEventEnum.Armor, tmp);
                        value = tmp;
                    }
                    break;
                case RoleEventEnum.AttackPercent:
                    {
                        value = ZzRandom.Range(param[0], param[1]);
                        // Computed from the current Attack but applied to the Attack base value,
                        // and recorded under AttackOnce just like a flat attack gain.
                        int tmp = (int)(christinaM.Player.Attack * value);
                        if (tmp == 0)
                        {
                            tmp = value > 0 ? 1 : -1;
                        }
                        this.christinaM.Player.GetAttribute(AttributeName.Attack).BaseValue += tmp;
                        this.playerM.AddForeverEventValue(RoleEventEnum.AttackOnce, tmp);

                        value = tmp;
                    }
                    break;
                case RoleEventEnum.ArmorToItem:
                    {
                        // param[0] is the armor change, and everything after it is the item list
                        // for GetRandomOne. The exchange happens only if armor stays at or above
                        // zero. Otherwise value stays 0 and end falls through to the dialog.
                        int tmp = (int)param[0];
                        List<float> toItemId = new List<float>(param);
                        toItemId.RemoveRange(0, 1);
                        toItemId = GetRandomOne(toItemId);
                        toItemId.ForEach(x => Debug.Log("toitemid: " + x));
                        if (christinaM.Player.InitArmor + tmp >= 0)
                        {
                            christinaM.Player.InitArmor += tmp;
                            this.playerM.AddForeverEventValue(RoleEventEnum.Armor, tmp);
                            this.showUIM.SetCurrentItems(toItemId.ToArray(), 0);
                            this.showUIM.SetWindowActive(end);
                            endFirst = true;
                            value = Utils.SplitNum;
                        }
                    }
                    break;
                case RoleEventEnum.ItemToItemOrEquip:
                    {
                        // param[0] and param[1] are the item id and count to give up, and the
                        // remaining entries are the reward list. Nothing is shown unless
                        // CleanItems reports that the items were removed.
                        float itemId = param[0];
                        float itemCount = param[1];
                        List<float> toItemId = new List<float>(param);
                        toItemId.RemoveRange(0, 2);
                        Debug.Log("itemId: " + itemId + "itmeCount: " + itemCount);
                        toItemId = GetRandomOne(toItemId);
                        toItemId.ForEach(x => Debug.Log("toitemid: " + x));
                        if (this.packUIM.CleanItems((int)itemId, (int)itemCount))
                        {
                            this.showUIM.SetCurrentItems(toItemId.ToArray(), 0);
                            this.showUIM.SetWindowActive(end);
                            endFirst = true;
                            value = Utils.SplitNum;
                        }
                    }
                    break;
                case RoleEventEnum.ItemToCoin:
                    {
                        float itemId = param[0];
                        float itemCount = param[1];
                        // The coin amount is displayed even when the items were missing and no
                        // coins were given.
                        value = param[2];
                        if (this.packUIM.CleanItems((int)itemId, (int)itemCount))
                        {
                            this.playerM.Money += (int)value;
                        }
                    }
                    break;
                case RoleEventEnum.ItemToHp:
                    {
                        float itemId = param[0];
                        float itemCount = param[1];
                        value = param[2];
                        if (this.packUIM.CleanItems((int)itemId, (int)itemCount))
                        {
                            value = this.playerM.UpdateHp((int)value);
                        }
                    }
                    break;
                case RoleEventEnum.StarveToItemOrEquip:
                    {
                        // The starve cost is applied no matter what. param[1] is a percent
                        // compared against a roll from 0 to 100. Unlike the other item cases, the
                        // reward list goes to the window as it is, without GetRandomOne. A failed
                        // roll sets nothing and keeps the description.
                        float cost = param[0];
                        float probability = param[1];
                        List<float> toItemId = new List<float>(param);
                        toItemId.RemoveRange(0, 2);
                        Debug.Log("starve: " + cost + "probability: " + probability);
                        toItemId.ForEach(x => Debug.Log("toitemid: " + x));
                        this.playerM.Starve += cost;
                        if (ZzRandom.Range(0, 100) < probability)
                        {
                            this.showUIM.SetCurrentItems(toItemId.ToArray(), 0);
                            this.showUIM.SetWindowActive(end);
                            endFirst = true;
                            show = false;
                        }
                        else
                        {
                            nothingB = true;
                        }
                        value = Utils.SplitNum;
                    }
                    break;
                case RoleEventEnum.StarveToItemOrEquipOrMonster:
                    {
                        float cost = param[0];
                        float probability = param[1];
                        float monsterId = param[2];
                        List<float> toItemId = new List<float>(param);
                        toItemId.RemoveRange(0, 3);
                        Debug.Log("starve: " + cost + "probability: " + probability + "monsterId: " + monsterId);
                        toItemId.ForEach(x => Debug.Log("toitemid: " + x));

                        //无论是否触发战斗消耗的值
                        value= this.playerM.UpdateStarve((int)cost);
                        if (ZzRandom.Range(0, 100) < probability)
                        {
                            this.showUIM.SetCurrentItems(toItemId.ToArray(), 0);
                            this.showUIM.SetWindowActive(end);
                            endFirst = true;

                        }
                        else
                        {
                            // On a failed roll, the single monster is queued in ContinueMonsters
                            // and end runs straight away, so whatever follows end starts the
                            // fight.
                            Debug.Log("Battle");
                            GameDef.Get.ContinueMonsters = new List<int>(new int[] { (int)monsterId });
                            end?.Invoke();
                            end = null;
                            //进入战斗
                            endFirst = true;
                        }
                    }
                    break;
                case RoleEventEnum.StarveToMonsterOrNoEvent:
                    {
                        float cost = param[0];
                        float probability = param[1];
                        // The monster is picked uniformly from param[2] onward. On a successful
                        // roll it is queued and the description is hidden, but end is still left
                        // for the dialog to call.
                        float monsterId = param[ZzRandom.Range(2, param.Length)];
                        Debug.Log("#BoardEndless# Starve: " + cost + "Probability: " + probability + "MonsterId: " + monsterId);
                        this.playerM.Starve += cost;
                        if (ZzRandom.Range(0, 100) < probability)
                        {
                            show = false;
                            GameDef.Get.ContinueMonsters = new List<int>(new int[] { (int)monsterId });
                        }
                        else
                        {
                            nothingB = true;
                        }
                        value = Utils.SplitNum;
                    }
                    break;
                case RoleEventEnum.StarveToMonsters:
                    {
                        float cost = param[0];
                        List<int> list = new List<int>();
                        // Every parameter after the cost becomes a monster id, in order, and the
                        // list replaces ContinueMonsters.
                        for (int i = 1; i < param.Length; i++)
                        {
                            list.Add((int)param[i]);
                            Debug.Log("monsterId: " + param[i]);
                        }
                        value = this.playerM.UpdateStarve((int)cost);
                        GameDef.Get.ContinueMonsters = list;
                        end?.Invoke();
                        end = null;
                        endFirst = true;
                    }
                    break;
                case RoleEventEnum.StarveProb:
                    {
                        float probability = param[0];
                        // param[0] is the percent chance, and the amount is rolled between
                        // param[1] and param[2]. The amount is applied only when starve would not
                        // drop below zero and the chance roll passes. Otherwise nothing is set and
                        // the rolled amount is still displayed.
                        float tmp = ZzRandom.Range((int)param[1], (int)param[2] + 1);
                        value = tmp;
                        if (this.playerM.Starve + tmp >= 0 && ZzRandom.Range(0, 100) < probability)
                        {
                            value = this.playerM.UpdateStarve((int)tmp);
                        }
                        else
                        {
                            nothingB = true;
                        }
                    }
                    break;
                case RoleEventEnum.StarveToHp:
                    {
                        float cost = param[0];
                        int hp = ZzRandom.Range((int)param[1], (int)param[2] + 1);//hp是一定的
                        // Pays only when starve can cover the cost. The displayed value is always
                        // the rolled hp, even when nothing was paid or healed.
                        if (this.playerM.Starve + cost >= 0)
                        {
                            this.playerM.Starve += cost;
                            value = this.playerM.UpdateHp(hp);
                        }
                        value = hp;
                    }
                    break;
                case RoleEventEnum.StarveToAttackR:
                    {
                        float cost = param[0];
                        int value1 = ZzRandom.Range((int)param[1], (int)param[2] + 1);
                        // A successful payment creates a lasting Attack event for the rolled
                        // amount, and its round count is reported through r. When the cost can't
                        // be paid, value stays 0 and r stays -1.
                        if (this.playerM.Starve + cost >= 0)
                        {
                            this.playerM.Starve += cost;
                            EventContinue evt = new EventContinue(RoleEventEnum.Attack, new float[] { value1 });
                            EventSave.Add(evt);
                            r = evt.round;
                            value = value1;
                        }
                    }
                    break;
                case RoleEventEnum.StarveToCritR:
                    {
                        float cost = param[0];
                        // The crit roll is rounded before it is stored in the lasting Crit event,
                        // so the displayed value and the stored value agree.
                        float value1 = ZzRandom.Range(param[1], param[2]);
                        value1 = this.FormatCrit(value1);
                        if (this.playerM.Starve + cost >= 0)
                        {
                            this.playerM.Starve += cost;
                            EventContinue evt = new EventContinue(RoleEventEnum.Crit, new float[] { value1 });
                            EventSave.Add(evt);
                            r = evt.round;
                            value = value1;
                        }
                    }
                    break;
                case RoleEventEnum.StarveToItem:
                    {
                        // The reward list after the cost is narrowed by GetRandomOne before the
                        // cost check, so the random draw happens even when the player can't pay.
                        float cost = param[0];
                        List<float> toItemId = new List<float>(param);
                        toItemId.RemoveRange(0, 1);
                        toItemId = GetRandomOne(toItemId);
                        toItemId.ForEach(x => Debug.Log("toitemid: " + x));
                        if (this.playerM.Starve + cost >= 0)
                        {
                            this.playerM.Starve += cost;
                            this.showUIM.SetCurrentItems(toItemId.ToArray(), 0);
                            this.showUIM.SetWindowActive(end);
                            endFirst = true;
                            value = Utils.SplitNum;
                        }
                    }
                    break;
                case RoleEventEnum.StarveToChoose:
                    {
                        float cost = param[0];
                        float rewardPool = param[1];
                        // The reward page opens only when starve can cover the cost, and the
                        // page's OnHide then calls end. value is set to Utils.SplitNum in either
                        // case.
                        if (this.playerM.Starve + cost >= 0)
                        {
                            this.playerM.Starve += cost;
                            this.CreateAReward(end, (int)rewardPool);
                            endFirst = true;
                        }
                        value = Utils.SplitNum;
                    }
                    break;
                case RoleEventEnum.StarveToArmor:
                    {
                        float cost = param[0];
                        // Like StarveToAttackR, but the lasting event is ArmorContinue.
                        int value1 = ZzRandom.Range((int)param[1], (int)param[2] + 1);
                        if (this.playerM.Starve + cost >= 0)
                        {
                            this.playerM.Starve += cost;
                            EventContinue evt = new EventContinue(RoleEventEnum.ArmorContinue, new float[] { value1 });
                            EventSave.Add(evt);
                            r = evt.round;
                            value = value1;
                        }
                    }
                    break;
                case RoleEventEnum.StarveToCoin:
                    {
                        float cost = param[0];
                        // The coin amount is displayed even when the cost could not be paid.
                        int coins = ZzRandom.Range((int)param[1], (int)param[2] + 1);
                        if (this.playerM.Starve + cost >= 0)
                        {
                            this.playerM.Starve += cost;
                            this.playerM.Money += coins;
                        }
                        value = coins;
                    }
                    break;
                case RoleEventEnum.HpToChoose:
                    {
                        int cost = (int)param[0];
                        float rewardPool = param[1];
                        // HP costs use a strict > 0 test, so paying cannot bring HP to zero. For
                        // example, Hp 5 with a cost of -5 gives 0, which fails, and nothing
                        // happens.
                        if (christinaM.Player.Hp + cost > 0)
                        {
                            this.playerM.UpdateHp(cost);
                            this.CreateAReward(end, (int)rewardPool);
                            endFirst = true;
                        }
                        value = Utils.SplitNum;
                    }
                    break;
                case RoleEventEnum.HpProb:
                    {
                        float probability = param[0];
                        int hp = ZzRandom.Range((int)param[1], (int)param[2] + 1);
                        value = hp;
                        // Applies the rolled HP change only when HP would stay above zero and the
                        // percent roll in param[0] passes.
                        if (christinaM.Player.Hp + hp > 0 && ZzRandom.Range(0, 100) < probability)
                        {
                            value = this.playerM.UpdateHp(hp);
                        }
                        else
                        {
                            nothingB = true;
                        }
                    }
                    break;
                case RoleEventEnum.HpToStarve:
                    {
                        int cost = (int)param[0];
                        float starve = ZzRandom.Range((int)param[1], (int)param[2] + 1);
                        value = starve;
                        // The displayed value is the rolled starve amount when unpaid, and the
                        // UpdateStarve result when paid.
                        if (christinaM.Player.Hp + cost > 0)
                        {
                            this.playerM.UpdateHp(cost);
                            value = this.playerM.UpdateStarve((int)starve);
                        }
                    }
                    break;
                case RoleEventEnum.HpToArmor:
                    {
                        int cost = (int)param[0];
                        int armor = ZzRandom.Range((int)param[1], (int)param[2] + 1);
                        if (christinaM.Player.Hp + cost > 0)
                        {
                            this.playerM.UpdateHp(cost);
                            EventContinue evt = new EventContinue(RoleEventEnum.ArmorContinue, new float[] { armor });
                            EventSave.Add(evt);
                            r = evt.round;
                            value = armor;
                        }
                    }
                    break;
                case RoleEventEnum.HpToCritR:
                    {
                        int cost = (int)param[0];
                        float crit = ZzRandom.Range(param[1], param[2]);
                        crit = this.FormatCrit(crit);
                        if (christinaM.Player.Hp + cost > 0)
                        {
                            this.playerM.UpdateHp(cost);
                            EventContinue evt = new EventContinue(RoleEventEnum.Crit, new float[] { crit });
                            EventSave.Add(evt);
                            r = evt.round;
                            value = crit;
                        }
                    }
                    break;
                case RoleEventEnum.HpToAttackR:
                    {
                        int cost = (int)param[0];
                        int attack = ZzRandom.Range((int)param[1], (int)param[2] + 1);
                        if (christinaM.Player.Hp + cost > 0)
                        {
                            this.playerM.UpdateHp(cost);
                            EventContinue evt = new EventContinue(RoleEventEnum.Attack, new float[] { attack });
                            EventSave.Add(evt);
                            r = evt.round;
                            value = attack;
                        }
                    }
                    break;
                case RoleEventEnum.HpToCoin:
                    {
                        int cost = (int)param[0];
                        int coins = ZzRandom.Range((int)param[1], (int)param[2] + 1);
                        if (christinaM.Player.Hp + cost > 0)
                        {
                            this.playerM.UpdateHp(cost);
                            this.playerM.Money += coins;
                        }
                        value = coins;
                    }
                    break;
                case RoleEventEnum.HpToItem:
                    {
                        int cost = (int)param[0];
                        List<float> toItemId = new List<float>(param);
                        toItemId.RemoveRange(0, 1);
                        toItemId = GetRandomOne(toItemId);
                        toItemId.ForEach(x => Debug.Log("toitemid: " + x));
                        if (christinaM.Player.Hp + cost > 0)
                        {
                            this.playerM.UpdateHp(cost);
                            this.showUIM.SetCurrentItems(toItemId.ToArray(), 0);
                            this.showUIM.SetWindowActive(end);
                            endFirst = true;
                            value = Utils.SplitNum;
                        }
                    }
                    break;
                case RoleEventEnum.CoinToChoose:
                    {
                        float cost = param[0];
                        float rewardPool = param[1];
                        // Money costs are given as negative numbers, so Money + cost >= 0 checks
                        // that the player can afford it. For example, Money 30 with a cost of -30
                        // is allowed.
                        if (this.playerM.Money + cost >= 0)
                        {
                            this.playerM.Money += (int)cost;
                            this.CreateAReward(end, (int)rewardPool);
                            endFirst = true;
                        }
                        value = Utils.SplitNum;
                    }
                    break;
                case RoleEventEnum.CoinToItemOrEquip:
                    {
                        float cost = param[0];
                        List<float> toItemId = new List<float>(param);
                        toItemId.RemoveRange(0, 1);
                        Debug.Log("coins: " + cost);
                        toItemId = GetRandomOne(toItemId);
                        toItemId.ForEach(x => Debug.Log("toitemid: " + x));
                        if (this.playerM.Money + cost >= 0)
                        {
                            this.playerM.Money += (int)cost;
                            this.showUIM.SetCurrentItems(toItemId.ToArray(), 0);
                            this.showUIM.SetWindowActive(end);
                            endFirst = true;
                        }
                        value = Utils.SplitNum;
                    }
                    break;
                case RoleEventEnum.CoinToHp:
                    {
                        float cost = param[0];
                        if (this.playerM.Money + cost >= 0)
                        {
                            this.playerM.Money += (int)cost;
                            // Spends the coins, then calls AddToMaxHp, which takes no amount from
                            // the event parameters.
                            this.playerM.AddToMaxHp();
                        }
                        value = Utils.SplitNum;
                    }
                    break;
                case RoleEventEnum.CoinToStarve:
                    {
                        float cost = param[0];
                        if (this.playerM.Money + cost >= 0)
                        {
                            this.playerM.Money += (int)cost;
                            this.playerM.AddToMaxStarve();
                        }
                        value = Utils.SplitNum;
                    }
                    break;
                case RoleEventEnum.CoinToCyanCard:
                    {
                        float cost = param[0];
                        int card = (int)param[1];
                        if (this.playerM.Money + cost >= 0)
                        {
                            this.playerM.Money += (int)cost;
                            // Adds to the card point entry at index 0. The Purple and Red cases
                            // below use indices 1 and 2, so NormalCardPointDatas needs at least
                            // three entries.
                            this.christinaM.Player.NormalCardPointDatas[0].Amount += card;
                        }
                        value = card;
                    }
                    break;
                case RoleEventEnum.CoinToPurpleCard:
                    {
                        float cost = param[0];
                        int card = (int)param[1];
                        if (this.playerM.Money + cost >= 0)
                        {
                            this.playerM.Money += (int)cost;
                            this.christinaM.Player.NormalCardPointDatas[1].Amount += card;
                        }
                        value = card;
                    }
                    break;
                case RoleEventEnum.CoinToRedCard:
                    {
                        float cost = param[0];
                        int card = (int)param[1];
                        if (this.playerM.Money + cost >= 0)
                        {
                            this.playerM.Money += (int)cost;
                            this.christinaM.Player.NormalCardPointDatas[2].Amount += card;
                        }
                        value = card;
                    }
                    break;
                case RoleEventEnum.GetItemOrEquip:
                    {
                        // The whole parameter list is the reward list.
                        List<float> toItemId = new List<float>(param);
                        toItemId = GetRandomOne(toItemId);
                        toItemId.ForEach(x => Debug.Log("toitemid: " + x));
                        this.showUIM.SetCurrentItems(toItemId.ToArray(), 0);
                        this.showUIM.SetWindowActive(end);
                        endFirst = true;
                        value = Utils.SplitNum;
                    }
                    break;
                case RoleEventEnum.GetCyanCard:
                    {
                        int card = (int)param[0];
                        this.christinaM.Player.NormalCardPointDatas[0].Amount += card;
                        value = card;
                    }
                    break;
                case RoleEventEnum.GetPurpleCard:
                    {
                        int card = (int)param[0];
                        this.christinaM.Player.NormalCardPointDatas[1].Amount += card;
                        value = card;
                    }
                    break;
                case RoleEventEnum.GetRedCard:
                    {
                        int card = (int)param[0];
                        this.christinaM.Player.NormalCardPointDatas[2].Amount += card;
                        value = card;
                    }
                    break;
                case RoleEventEnum.GetEachCard:
                    {
                        int card = (int)param[0];
                        // Adds the same amount to every card point entry, however many there are.
                        for (int i = 0; i < christinaM.Player.NormalCardPointDatas.Count; ++i)
                        {
                            this.christinaM.Player.NormalCardPointDatas[i].Amount += card;
                        }
                        value = card;
                    }
                    break;
                case RoleEventEnum.LoseAnItem:
                    {
                        this.packUIM.DropOneItem();
                        value = Utils.SplitNum;
                    }
                    break;
                case RoleEventEnum.DropAnItemOrEat:
                    {
                        // The drop-or-eat result is what gets displayed. Eating can start another
                        // event list; see the note in PlayEvent.
                        int tmpValue = this.packUIM.DropOrEatOneItem();
                        value = tmpValue;
                    }
                    break;
                case RoleEventEnum.DropAnReward:
                    {
                        int rewardId = (int)param[0];
                        Debug.LogFormat("#DropAward# seedAfter: {0}", rewardId);
                        
                        // A reward id of -1 skips the removal. value is 1 when a reward was
                        // removed and 0 otherwise.
                        bool ret = rewardId != -1 && this.christinaM.Player.RandomRemoveReward(rewardId) != null;
                        value = ret ? 1 : 0;
                        break;
                    }
                case RoleEventEnum.StartElitesBattle:
                    {
                        // Any non-zero event seed is re-initialised before the elite monster is
                        // drawn.
                        if (boardM.EvtSeed != 0)
                            boardM.InitEvtSeed();

                        // Picks one of the level's elite monsters uniformly and queues it for
                        // battle, with the description hidden.
                        int monsterId = boardM.LevelData.ElitesMonsters[ZzRandom.Range(0, boardM.LevelData.ElitesMonsters.Length)];
                        show = false;
                        GameDef.Get.ContinueMonsters = new List<int>(new int[] { monsterId });
                        value = Utils.SplitNum;
                    }
                    break;
                case RoleEventEnum.AvoidNegativeEvents:
                    {
                        // Consumes one Avoid3NegativeEvents item when the pack holds one. end runs
                        // either way, and no text is shown.
                        ItemData item = packUIM.FindItem((int)BuffStdDataDefine.Avoid3NegativeEvents);
                        if (item != null)
                        {
                            packUIM.CleanItems((int)BuffStdDataDefine.Avoid3NegativeEvents, 1);
                            this.OnUseAvoidNegativeEvents?.Invoke((int)BuffStdDataDefine.Avoid3NegativeEvents);
                        }
                        end?.Invoke();
                        end = null;
                        endFirst = true;
                        show = false;
                        value = Utils.SplitNum;
                        break;
                    }
                case RoleEventEnum.Gain:
                    {
                        List<int> eventsGain;
                        // Draws three different events, weighted by their probability, from the
                        // level's GainRandomEvents. Each pick is removed from both lists before
                        // the next draw, so the list needs at least three entries.
                        eventsGain = boardM.LevelData.GainRandomEvents;

                        List<int> Prob = new List<int>();
                        List<EventData> beforeData = new List<EventData>();
                        for (int i = 0; i < eventsGain.Count; i++)
                        {
                            EventData eventData = dataM.GetEventData(eventsGain[i]);
                            beforeData.Add(eventData);
                            Prob.Add(eventData.probability);
                        }

                        List<EventData> eventDatas = new List<EventData>();
                        for (int i = 0; i < 3; i++)
                        {
                            // GetRandomEventZz returns an index into Prob, and beforeData is kept
                            // in the same order so that index also selects the event.
                            int prob = Utils.GetRandomEventZz(Prob);
                            eventDatas.Add(beforeData[prob]);
                            beforeData.RemoveAt(prob);
                            Prob.RemoveAt(prob);
                        }

                        mainUIM.SetWindowActive(end, eventDatas);

                        // Clearing this here means SetEvent finds no lead-in afterwards, so the
                        // Gain event drops the lead-in sentence.
                        _senBefore = null;

                        endFirst = true;
                        show = false;
                        break;
                    }
                case RoleEventEnum.MainEvent:
                    {
                        //弹出主事件
                        if (param[0] == 1600)
                        {

                            // When param[0] is 1600, the shop branch runs instead of a story
                            // event.
                            int max = GameDef.Get.OneDay;
                            // The shop is reported closed only when the curse result equals keep
                            // (true), a 0-99 roll is below the curse's Params[0], and the day
                            // falls strictly between OneDay/4*3 and OneDay - 1. For example, with
                            // OneDay 20 this uses integer division, 20/4*3 = 15, so days 16 to 18
                            // qualify. With no subscriber the null-conditional makes the whole
                            // test false, and the shop opens.
                            if (this.OpenShopFunc?.Invoke().Result == keep && UnityEngine.Random.Range(0, 100) < this.OpenShopFunc().Params[0] && GameDef.Get.Player.TimeDay > max / 4 * 3 && GameDef.Get.Player.TimeDay < max - 1)
                            {
                                this.dialogUIM.SetWindowActive(end, ScriptLocalization.Map_Curses_Event.ShopClose);
                            }
                            else
                            {
                                this.shopUIM.SetWindowActive(end);
                            }
                            endFirst = true;
                        }
                        else
                        {
                            // Unlocks the next uncollected story id in param[0]..param[1]. If all
                            // are collected, it falls back to a random value in that range, which
                            // is truncated to an int when passed to the window.
                            value = AddNewMainEvent((int)param[0], (int)param[1]);
                            if (value == -1)
                            {
                                value = ZzRandom.Range(param[0], param[1]);
                            }
                            this.mainUIM.SetWindowActive(end,(int)value,true);
                            endFirst = true;
                        }
                    }
                    break;
                case RoleEventEnum.RandomEvent:
                    {
                        // Whether the event is negative is decided from param[0]. A negative event
                        // picks any parameter uniformly and leaves the pool untouched.
                        if (DataManager.IfNegativeEvt(RoleEventEnum.RandomEvent, (int)param[0]))
                        {
                            value = param[ZzRandom.Range(0, param.Length)];
                            this.OnEnterNegativeEvt?.Invoke();
                        }
                        else
                        {
                            // Refills only when empty and skips duplicate ids. Leftovers from an
                            // earlier parameter list can therefore still be drawn before this
                            // list's ids appear.
                            if (_randomEvtPool.Count <= 0)
                            {
                                foreach (int type in param)
                                {
                                    if (!_randomEvtPool.Contains(type))
                                    {
                                        _randomEvtPool.Add(type);
                                    }
                                }
                            }
                            int randomIndex = ZzRandom.Range(0, _randomEvtPool.Count);
                            value = _randomEvtPool[randomIndex];
                            _randomEvtPool.RemoveAt(randomIndex);
                        }

                        this.mainUIM.SetWindowActive(end,(int)value);
                        endFirst = true;
                    }
                    break;
                case RoleEventEnum.ControlDice:
                    {
                        // Sets the die to param[0] and puts the player in the IdleSpaceDown state.
                        // The forced number is displayed.
                        playerM.SetDiceFromOutSide((int)param[0]);
                        //进入状态
                        playerM.SendIdleEvent("IdleSpaceDown");
                        value = param[0];

                    }
                    break;
                case RoleEventEnum.StartABattle:
                    {
                        EventData data = dataM.GetEventData(0);
                        MapLevelData mapData = boardM.LevelData;
                        TreeNode tn = BoardManager.GetCurrentNode();
                        // The template event 0 is cloned onto the current node, so changing its
                        // otherParams does not alter the data that DataManager holds.
                        tn.nodeEvent = data.Clone();//克隆数据
                        // otherParams[0] receives a random elite monster and otherParams[1]
                        // receives -Utils.SplitNum. The ShowItemDirect state that follows then
                        // handles the node.
                        tn.nodeEvent.otherParams[0] = mapData.ElitesMonsters[ZzRandom.Range(0,
                            mapData.ElitesMonsters.Length)];
                        tn.nodeEvent.otherParams[1] = -Utils.SplitNum;

                        //添加临时的判断状态
                        playerM.SendIdleEvent("ShowItemDirect");
                        value = Utils.SplitNum;
                    }
                    break;
                case RoleEventEnum.SetATreasure:
                    {
                        // Places a treasure cell in front of the player's current cell.
                        boardM.AddATreasureCellFrontCur();

                        value = Utils.SplitNum;
                        break;
                    }
                case RoleEventEnum.StartCook:
                    {
                        // Only claims end: this method neither calls end nor passes it on, and
                        // value stays 0.
                        endFirst = true;
                        break;
                    }
            }

            // The out parameters are assigned once here from the locals, so every case, including
            // an unknown type, leaves them set.
            bEnd = endFirst;
            bShow = show;
            round = r;
            nothing = nothingB;
            return value;
        }

        /// <summary>
        /// 传进事件 如果事件延后则不受confirm操作影响而走另一套流程 
        /// </summary>
        /// <param name="param"></param>
        public void SetEvents(string senBefore, float[] param)
        {
            _senBefore = senBefore;
            //分开类型
            _eventList = param;
        }

        /// <summary>
        /// 执行事件
        /// </summary>
        public void PlayEvent(Action end)
        {
            // A fresh list for each play, so sentences from an earlier play are not shown again.
            this._curSentences = new List<string>();
            // The groups are read from this call's list: an event may play another list before
            // the loop is done (food eaten by DropAnItemOrEat), which replaces _eventList.
            float[] eventList = _eventList;
            List<float> parameters = new List<float>();

            string var = "#EventManger# PlayEvent eventList:";
            for (int i = 0; i < eventList.Length; i++)
            {
                if (i == 0)
                {
                    var = string.Format("{0},{2}{3}", var, i, ((RoleEventEnum)(int)eventList[i]), eventList[i]);
                }
                else
                {
                    var = string.Format("{0},{2}", var, i, eventList[i]);
                }
                // Exact float comparison: only values equal to Utils.SplitNum split groups, and
                // every other number, negatives included, is kept as a parameter.
                if (eventList[i] != Utils.SplitNum)
                {
                    parameters.Add(eventList[i]);
                }
                else
                {
                    SetEvent(end, (RoleEventEnum)(int)parameters[0],
                        parameters.Skip(1).ToArray());
                    parameters.Clear();
                }
            }

            Debug.Log(var);

            // The last group usually has no separator after it, so it is sent here.
            if (parameters.Count > 0)
            {
                SetEvent(end, (RoleEventEnum)(int)parameters[0],
                    parameters.Skip(1).ToArray());
            }
            parameters.Clear();
        }

        /// <summary>
        /// 检测是否应该触发
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        public void DetectRecoverHp(System.Object sender, AttributeChangeEventArgs args)
        {
            ItemData item = packUIM.FindItem((int)BuffStdDataDefine.RecoverHp);
            float currentPercent = (float)christinaM.Player.Hp / christinaM.Player.MaxHp;
            if (item != null && christinaM.Player.Hp > 0 && currentPercent <= item.otherParam[1])
            {
                Debug.Log("#Player# item not null: " + currentPercent + " param: " + item.otherParam[1]);
                // Consumes one item and then applies TakeTrueEffect with the battle player's MaxHp
                // to the BattleManager's PlayerEntity, not to the map player object used for the
                // threshold.
                packUIM.CleanItems((int)BuffStdDataDefine.RecoverHp, 1);
                OnUseLowerThanARecoverHp?.Invoke((int)BuffStdDataDefine.RecoverHp);

                var point = GameManagerEntry.GetManager<BattleManager>();
                PlayerEntity player = point.PlayerEntity;

                player.TakeTrueEffect(player.RoleState.MaxHp);

                //使用buf
                GameManagerEntry.GetManager<PoolManager>().Spawn("ItemRecoverHp",
                    player.UIForm.EffectRoot);
            }
        }

        #region 公共仓库
        /// <summary>
        /// 获取随机物品
        /// </summary>
        public static List<float> GetRandomOne(List<float> toItemId)
        {
            //随机一个
            ChristinaManager christinaM = GameManagerEntry.GetManager<ChristinaManager>();
            DataManager dataM = GameManagerEntry.GetManager<DataManager>();

            // Only the first -1 counts as the divider between the two sides.
            int cur = toItemId.IndexOf(-1);
            int rideWithOne = -1;
            int rideWithTwo = -1;
            if (cur == -1 && toItemId.Count > 0)
            {
                //没有-1的情况
                List<float> ret = new List<float>(toItemId);
                // Filters from the end so that RemoveAt does not skip entries. At least one
                // suitable entry has to remain, because the random index below is taken from the
                // filtered list.
                for (int i = ret.Count - 1; i >= 0; --i)
                {
                    int classId = christinaM.PlayerRole.ClassId;
                    EquipmentEntity entity = dataM.GetEquipmentEntity((int)ret[i], (int)EquipmentProperty.FeaturesRes);
                    if (!entity.IsSuitableClass(classId))
                        ret.RemoveAt(i);
                }
                rideWithOne = (int)ret[ZzRandom.Range(0, ret.Count)];
                toItemId.Clear();
                toItemId.Add(GameDef.Get.Player.Level + 10 * rideWithOne);
                toItemId.Add(-1);
            }
            else
            {
                // A -1 in the first position means the left side is empty, so no class-filtered
                // pick is made.
                if (cur != 0)
                {
                    List<float> ret = new List<float>(toItemId);
                    ret.RemoveRange(cur, toItemId.Count - cur);

                    for (int i = ret.Count - 1; i >= 0; --i)
                    {
                        int classId = christinaM.PlayerRole.ClassId;
                        EquipmentEntity entity = dataM.GetEquipmentEntity((int)ret[i], (int)EquipmentProperty.FeaturesRes);
                        if (!entity.IsSuitableClass(classId))
                            ret.RemoveAt(i);

                    }
                    rideWithOne = (int)ret[ZzRandom.Range(0, ret.Count)];
                }

                // A -1 in the last position means there is no right-side pick.
                if (cur != toItemId.Count - 1)
                {
                    rideWithTwo = (int)toItemId[ZzRandom.Range(cur + 1, toItemId.Count)];
                }

                toItemId.Clear();
                if (rideWithOne != -1)
                {
                    toItemId.Add(GameDef.Get.Player.Level + 10 * rideWithOne);
                }
                // The result always contains -1, so a second call on the result takes the branch
                // that has a -1.
                toItemId.Add(-1);//一定包含
                if (rideWithTwo != -1)
                {
                    toItemId.Add(rideWithTwo);
                }
            }
            return toItemId;
        }



        private const int CellNum = 3;

        /// <summary>
        /// Public switch read by the MaxHp and MaxHpPercent cases. While it is on, increases are
        /// scaled by the endless HpUnlockAb[0] bonus.
        /// </summary>
        public bool EndlessHpMaxUpSwitch;

        #endregion

    }
}
