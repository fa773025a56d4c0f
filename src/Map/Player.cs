/*
 * Keeps the map piece's run state (money, hunger, time of day, level, dice result, walking path
 * and a few lasting bonuses) and drives each turn: dice throw, branch choice, walking the path,
 * node dialogue and cell reveal. Many steps store a continuation in `_cb` and hand `CB` to a UI
 * window or coroutine, so the next procedure step starts only once that window closes or the walk
 * finishes. Stat changes pass through optional `Func<CurseResult>` hooks. When a hook's `Result`
 * is true, its `Params` scale, cap or redirect the change before the Action events report the
 * old-to-new difference. `Save`, `SaveForNextLevel`, `SaveForDie` and `Load` move this state to
 * and from `PlayerSave` and the shared `GameDef` settings.
 */
using DG.Tweening;
using I2.Loc;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using RensaNix.SyreTia.Data;
using RensaNix.SyreTia.Data.Equip;
using RensaNix.SyreTia.Data.Event;
using RensaNix.SyreTia.GameFramework;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.GameFramework.Christina;
using RensaNix.SyreTia.GameFramework.LoadSave;
using RensaNix.SyreTia.Item.Equipment;
using RensaNix.SyreTia.Procedure.Main;
using RensaNix.SyreTia.Utility;

namespace RensaNix.SyreTia.Map
{
    public class Player : MonoBehaviour
    {
        [SerializeField]
        int _money;
        [SerializeField]
        float _starve = 0;
        [SerializeField]
        int _level = 0;
        float _time;
        /// <summary>
        /// Branch candidates passed to `SetUI`; the branch index chosen in the select UI indexes
        /// into this list.
        /// </summary>
        List<TreeNode> _treeList = null;
        /// <summary>
        /// Nodes still to walk. `MoveEnd` trims or clears this same list, so `GetPathCount` reports
        /// what remains after a forced stop.
        /// </summary>
        List<TreeNode> _pathList = null;
        /// <summary>
        /// Lasting per-run bonuses: index 0 for AttackOnce, 1 for Armor, 2 for CritOnce. It starts
        /// as three zeros.
        /// </summary>
        List<float> _foreverEventValue = new List<float>(new float[3]);
        /// <summary>
        /// Board dice seed captured when a throw lands on the treasure face. `GetATreasure` uses it
        /// to seed Unity's Random, and 0 means no seed is pending.
        /// </summary>
        int _seedTmp = 0;

        PlayerUI _playerUI = null;
        MovingCamera _cameraM = null;
        DataManager dataM = null;
        BoardManager boardM = null;
        ChristinaManager christinaM = null;
        MainProcedureManager mainProcedureM = null;
        PackListUIManager packUIM = null;
        EquipBarUIManager equipUIM = null;
        MovingUIManager movingUIM = null;
        DialogUIManager dialogUIM = null;
        TabUIManager tabUIM = null;
        ControlDayTime controlDayM = null;
        ShowItemUIManager showUIM = null;
        MainEventUIManager evtUIM = null;
        CurseSelectUI curseSelectUI = null;

        public event Action<int> OnHpChange;
        /// <summary>
        /// Curse hooks of this `Func&lt;CurseResult&gt;` kind are read as: a non-null `Result`
        /// equal to true enables the effect. The hook is then invoked again to read `Params[0]`,
        /// and for movement drops also `Params[1]`.
        /// </summary>
        public event Func<CurseResult> OnHpChangeBefore;

        public event Action<int, int> OnMoneyChange;
        public event Func<CurseResult> OnMoneyChangeFunc;

        public event Action<float, float> OnStarveChange;
        public event Func<CurseResult> OnStarveChangeBefore;
        public event Func<CurseResult> OnStarveChangeBeforeSed;

        public event Action<int> OnLevelChange;

        [SerializeField]
        public event Func<CurseResult> OnTimeChangeFunc;

        /// <summary>
        /// Single-slot continuation for the current procedure step. Setting it replaces any earlier
        /// pending one, and `CB` runs and clears it.
        /// </summary>
        public event Action _cb;

        public event Func<CurseResult> OnThrowDice;
        public event Action InIdleAction;
        public event Action<Vector3> OnSendIdleEvtAction;
        public event Action<Action> BeStarveAction;
        public event Action<Action> BeWoundedAction;
        public event Action<Action> BeforeGetATreasureAction;
        public event Action<int> StartHighLightAction;
        public event Action OnDeadAction;
        public event Action MoveEndAction;
        public event Action ShowCellAction;
        public event Action<int> OnStartMoveAction;
        public event Func<CurseResult> OnStartMoveFunc;

        List<EquipmentEntity> _unlockEquipsTT = new List<EquipmentEntity>();

        public Action OnUpdateHp;



        // Use this for initialization
        void Start()
        {
            // Caches every manager once. All other methods dereference these fields, so they must
            // not run before `Start`.
            dataM = GameManagerEntry.GetManager<DataManager>();
            boardM = GameManagerEntry.GetManager<BoardManager>();
            christinaM = GameManagerEntry.GetManager<ChristinaManager>();
            mainProcedureM = GameManagerEntry.GetManager<MainProcedureManager>();
            packUIM = GameManagerEntry.GetManager<PackListUIManager>();
            equipUIM = GameManagerEntry.GetManager<EquipBarUIManager>();
            movingUIM = GameManagerEntry.GetManager<MovingUIManager>();
            dialogUIM = GameManagerEntry.GetManager<DialogUIManager>();
            tabUIM = GameManagerEntry.GetManager<TabUIManager>();
            controlDayM = GameManagerEntry.GetManager<ControlDayTime>();
            showUIM = GameManagerEntry.GetManager<ShowItemUIManager>();
            evtUIM = GameManagerEntry.GetManager<MainEventUIManager>();
            curseSelectUI = GameManagerEntry.GetManager<CurseSelectUI>();

            _cameraM = GameDef.Get.Camera;
            _playerUI = GameDef.Get.PlayerUI;
        }

        /// <summary>
        /// -1 means no externally forced dice value. Any other value replaces the random roll and
        /// enables the stop-here option in `SetUI`.
        /// </summary>
        int _diceFromOutSide = -1;
        /// <summary>
        /// Face of the latest throw; `EndSelect` resets it to 1.
        /// </summary>
        int _diceEnd = 1;


        /// <summary>
        /// Plays the up or down animation from the sign of `hp`, applies any heal-reduction curse
        /// to positive amounts only, then has the combat player apply the value. It returns and
        /// broadcasts element 1 of the array that `TakeMapEffect` returns.
        /// </summary>
        public int UpdateHp(int hp)
        {
            Debug.Log($"#Player# hp on map: {hp}");
            if (hp > 0)
            {

                _playerUI.HpUp();

            }
            else if (hp < 0)
            {

                _playerUI.HpDown();

            }
            bool keep = true;

            if (hp > 0 && OnHpChangeBefore?.Invoke()?.Result == keep)
            {
                Debug.Log($"#Curse# hpchange param[0] {OnHpChangeBefore().Params[0]}");
                // Reduction is a percentage. For example, hp 20 with `Params[0]` 25 gives 20 * 75
                // / 100 = 15.
                hp = (int)(hp * (100f - OnHpChangeBefore().Params[0]) / 100f);
            }

            int healedValue = christinaM.Player.TakeMapEffect(hp)[1];
            OnHpChange?.Invoke(healedValue);
            return healedValue;
        }

        public int AddToMaxHp()
        {
            // Passes the current `MaxHp` to the combat player and returns element 0 of its result
            // array.
            int maxAdded = christinaM.Player.TakeMapEffect(christinaM.Player.MaxHp)[0];
            return maxAdded;
        }
        //更改属性
        public void ResetMoney(int money)
        {
            int oldMoney = _money;
            this._money = money;
            if (_money <= 0)
            {
                _money = 0;
            }
            OnMoneyChange?.Invoke(_money - oldMoney, _money);
        }
        public int Money
        {
            get { return _money; }
            set
            {
                bool keep = true;

                int oldMoney = _money;

                // A money cap curse only lowers values above `Params[0]`. For example, setting 150
                // with a cap of 100 stores 100, and `OnMoneyChange` receives +50 from an old value
                // of 50.
                if (OnMoneyChangeFunc?.Invoke()?.Result == keep)
                {

                    int maxMoney = OnMoneyChangeFunc().Params[0];

                    if (value > maxMoney)
                    {
                        value = maxMoney;
                    }
                }

                _money = value;
                // Negative results, for example from subtracting a money drop, are floored at 0
                // and the reported delta reflects the floored value.
                if (_money <= 0)
                {
                    _money = 0;
                }

                OnMoneyChange?.Invoke(_money - oldMoney, _money);

            }
        }

        /// <summary>
        /// Returns the change actually applied after curses and clamping, which can be smaller than
        /// `value` or 0 when hunger is disabled.
        /// </summary>
        public float UpdateStarve(int value)
        {
            float oldSta = Starve;
            Starve += value;
            return Starve - oldSta;
        }

        //设置属性
        private void ResetStarve(float starve)
        {
            float oldSta = this._starve;
            this._starve = starve;

            if (_starve > GameDef.Get.InitStarve)
            {
                _starve = GameDef.Get.InitStarve;
            }
            if (_starve < 0)
            {
                _starve = 0;
            }
            OnStarveChange?.Invoke(_starve - oldSta, _starve);
        }

        public float Starve
        {
            get { return _starve; }
            set
            {
                // With hunger disabled, every change through this property, including time-driven
                // decay, is dropped silently.
                if (!GameDef.Get.IsStarve)
                    return;

                bool keep = true;

                float oldSta = _starve;

                float gain = value - oldSta;

                Debug.Log($"#Curse# value: {value} gain: {gain} starveOrigin: {oldSta}");
                if (gain > 0 && OnStarveChangeBefore?.Invoke()?.Result == keep)
                {

                    // Gains are cut by `Params[0]` percent. For example, old 40 and value 60 gives
                    // gain 20, and with `Params[0]` 50 gain becomes 10, so 50 is stored.
                    gain *= (100 - OnStarveChangeBefore().Params[0]) / 100f;
                    Debug.Log($"#Curse# ppp value: {value} gain: {gain} starveOrigin: {oldSta}");
                    value = oldSta + gain;

                }

                // With this curse, losing hunger also costs the same amount of HP. A loss of 6
                // calls `UpdateHp(-6)`, which triggers the HP-down animation.
                if (gain < 0 && OnStarveChangeBeforeSed?.Invoke()?.Result == keep)
                {

                    UpdateHp((int)gain);

                }

                _starve = value;

                // Clamp after curses keeps hunger within [0, InitStarve], so `AddToMaxStarve`
                // amounts to a refill to full.
                if (_starve > GameDef.Get.InitStarve)
                {
                    _starve = GameDef.Get.InitStarve;
                }
                if (_starve < 0)
                {
                    _starve = 0;
                }

                Debug.Log($"#Player# updown starveOrigin: {oldSta} starve: {_starve}");
                OnStarveChange?.Invoke(_starve - oldSta, _starve);
            }
        }

        public void AddToMaxStarve()
        {
            Starve += (GameDef.Get.InitStarve);
        }

        public int Level
        {
            get
            {
                return _level;
            }
            // Level wraps to 0 once it reaches the mode's maximum, endless or normal, before
            // listeners are notified.
            set
            {
                _level = value;
                if (LoadSave.Instance.IfEndlessMode())
                {
                    if (_level >= GameDef.Get.MaxLevelInEndless)
                    {
                        _level = 0;
                    }
                }
                else if (_level >= GameDef.Get.MaxLevel)
                {
                    _level = 0;
                }
                OnLevelChange?.Invoke(_level);
            }
        }


        public float TimeDay
        {
            get
            {
                return _time;
            }
            set
            {
                UpdateTime(value);
            }
        }

        /// <summary>
        /// Wraps time by one day at most. For example, with OneDay 24, going from 20 to 26 stores
        /// 2, while hunger still drops by the unwrapped 6. A time-change curse then adds
        /// `Params[0]` hunger back. The reset path skips all hunger effects and re-initialises the
        /// day/night controller before the shared UI updates.
        /// </summary>
        void UpdateTime(float value, bool reset = false)
        {
            bool keep = true;
            float oldValue = _time;
            _time = value;
            if (_time >= GameDef.Get.OneDay)
            {
                _time -= GameDef.Get.OneDay;
            }

            if (!reset)
            {
                Starve -= (value - oldValue);
                if (OnTimeChangeFunc?.Invoke()?.Result == keep)
                {
                    Starve += OnTimeChangeFunc().Params[0];
                }
            }
            _playerUI.LerpLight(_time);
            if (reset)
            {
                controlDayM.ResetDayTime((int)_time);
            }
            controlDayM.SetDayTime(_time, oldValue);
            movingUIM.SetTime((int)_time);
        }
        void ResetTime(float value)
        {
            UpdateTime(value, true);
        }
        List<TreeNode> PathList
        {
            set
            {
                _pathList = value;
            }
            get
            {
                return _pathList;
            }
        }

        public void CBBoss()
        {
            // Shows the beat-boss confirmation; closing it runs `CB` to release the pending
            // continuation.
            evtUIM.SetWindowActive(CB, Utils.ConfirmBeatBossEvt, false);
        }
        public void CB()
        {
            _cb?.Invoke();
            _cb = null;
        }
        /// <summary>
        /// Fires the idle hook, and a nonzero event seed sends ShowItemDirect. Death then takes
        /// priority over a boss node: both send IdleVisitedBoss but set different blackboard flags.
        /// The boss route applies only when no event seed is pending.
        /// </summary>
        public void Idle()
        {
            InIdleAction?.Invoke();
            if (boardM.EvtSeed != 0)
            {
                SendIdleEvent("ShowItemDirect");
            }
            if (christinaM.Player.Hp <= 0)
            {
                mainProcedureM.ProcedureOwner.blackboard.SetValue("MovingDie", true);
                SendIdleEvent("IdleVisitedBoss");
                return;
            }
            if (BoardManager.GetCurrentNode().bBoss && boardM.EvtSeed == 0)
            {
                mainProcedureM.ProcedureOwner.blackboard.SetValue("VisitedBoss", true);
                SendIdleEvent("IdleVisitedBoss");
                return;
            }
        }
        public void Go()
        {
            // Ignores the move input while the tab, item-display or curse-select windows are open.
            if (!tabUIM.gameObject.activeSelf && !showUIM.IfActiveSelf() && !curseSelectUI.gameObject.activeSelf)
            {
                SendIdleEvent("IdleSpaceDown");
            }
        }

        /// <summary>
        /// Every procedure event from the idle state goes through here, and each one clears
        /// `IsEnableKillMe` first.
        /// </summary>
        public void SendIdleEvent(string evt)
        {
            OnSendIdleEvtAction?.Invoke(transform.position);

            GameDef.Get.IsEnableKillMe = false;

            if (evt == "IdleSpaceDown")
            {
                float hp = christinaM.Player.Hp;
                float maxHp = christinaM.Player.MaxHp;
                //断粮也有判定的条件
                if (_starve < GameDef.Get.InitStarve * GameDef.Get.SayLowerThenThisRatio)
                {
                    BeStarveAction?.Invoke(null);
                }
                else if (hp < maxHp * GameDef.Get.SayLowerThenThisRatio)
                {
                    BeWoundedAction?.Invoke(null);
                }
            }

            mainProcedureM.ProcedureOwner.SendEvent(evt);
        }


        /// <summary>
        /// Stores `end` in `_cb` for the later step that releases it. A forced external value
        /// short-circuits the roll and curses entirely. Otherwise the roll is drawn, level -1 lets
        /// `LevelLearnState` script the result, and the manual step override or the roll is then
        /// filtered through the banned-face curse before the dice animation.
        /// </summary>
        public void ThrowDice(Action end)
        {
            bool keep = true;

            _cb = end;

            //////////////////////////////////////////////////////
            ///判断外部心魔

            if (_diceFromOutSide != -1)
            {
                _diceEnd = _diceFromOutSide;
                _playerUI.SetDiceAnimActive(_diceEnd);
                return;
            }


            /////////////////////////////////////////////////////////
            ///Normal

            boardM.RunDiceSeed();
            int dice = 0;

            int diceMaxNum = GameDef.Get.DiceMaxNum;
            dice = ZzRandom.Range(1, diceMaxNum);


            // The face `diceMaxNum - 1` is the treasure face (see `StartHighLight`), so only that
            // result keeps the board seed for the treasure roll.
            if (dice == diceMaxNum - 1)
            {
                _seedTmp = boardM.DiceSeed;
            }
            // The board dice seed is consumed by every throw whether or not it was kept.
            boardM.DiceSeed = 0;

            if (_level == -1)
            {
                switch (GameDef.Get.LevelLearnState)
                {
                    case 0:
                        dice = diceMaxNum - 1;
                        break;
                    case 1:
                        dice = 1;
                        break;
                    case 2:
                        break;
                    default:
                        break;

                }
            }


            if (_level == -1 && GameDef.Get.LevelLearnState == 0)
            {
                _diceEnd = diceMaxNum - 1;
            }
            else if (_level == -1 && GameDef.Get.LevelLearnState == 1)
            {
                // In this state only a treasure-face roll proceeds. Any other roll sets
                // ReturnIdle, steps `LevelLearnState` back by one and releases the continuation
                // immediately without animating the dice.
                if (dice == diceMaxNum - 1)
                {
                    _diceEnd = diceMaxNum - 1;
                    mainProcedureM.ProcedureOwner.blackboard.SetValue("ReturnIdle", false);
                }
                else
                {
                    mainProcedureM.ProcedureOwner.blackboard.SetValue("ReturnIdle", true);
                    GameDef.Get.LevelLearnState -= 1;

                    CB();
                    return;
                }
            }
            else if (_level == -1 && GameDef.Get.LevelLearnState == 2)
            {
                // Proceeds with the treasure face only when the pack is empty; otherwise it
                // returns to idle and steps the state back, like state 1.
                if (packUIM.GetCurrentItems().Count <= 0)
                {
                    _diceEnd = diceMaxNum - 1;
                    mainProcedureM.ProcedureOwner.blackboard.SetValue("ReturnIdle", false);
                }
                else
                {
                    mainProcedureM.ProcedureOwner.blackboard.SetValue("ReturnIdle", true);
                    GameDef.Get.LevelLearnState -= 1;

                    CB();
                    return;
                }
            }
            else if (GameDef.Get.IsSetStep)
            {
                _diceEnd = GameDef.Get.SetStepByHand;
            }
            else
            {
                _diceEnd = dice;
            }



            if (OnThrowDice?.Invoke()?.Result == keep)
            {

                int bannedFace = OnThrowDice().Params[0];
                // A banned face is moved down by one. For example, banned face 3 with a roll of 3
                // gives 2, and other rolls are untouched.
                if (_diceEnd == bannedFace)
                {
                    _diceEnd = bannedFace - 1;
                }

            }

            _playerUI.SetDiceAnimActive(_diceEnd);
        }

        /// <summary>
        /// The treasure face waits 0.7 s and lets a subscriber run before `GetATreasure` via the
        /// passed callback. Other faces just clear the branch selection.
        /// </summary>
        public void StartHighLight()
        {
            int diceMaxNum = GameDef.Get.DiceMaxNum;
            StartHighLightAction?.Invoke(_diceEnd);
            if (_diceEnd == diceMaxNum - 1)
            {
                Observable.Timer(TimeSpan.FromSeconds(0.7f)).Subscribe(_ =>
                {
                    this.BeforeGetATreasureAction(GetATreasure);

                });
            }

            else
                _playerUI.CleanSelectList(_diceEnd);
        }

        void GetATreasure()
        {
            // Seeding from the captured dice seed makes the coin and item rolls follow the board
            // seed. It is cleared so later treasures are not seeded again.
            if (_seedTmp != 0)
            {
                UnityEngine.Random.InitState(_seedTmp);
                _seedTmp = 0;
            }


            // Event data 1 is cloned before its `otherParams` are handed to the item window as the
            // item table.
            EventData data = dataM.GetEventData(1).Clone();
            float[] pro = data.otherParams;


            showUIM.SetCurrentItems(pro, UnityEngine.Random.Range(GameDef.Get.TreasureCoins[0], GameDef.Get.TreasureCoins[1]), false);
            showUIM.SetWindowActive(() =>
            {
                _playerUI.CleanSelectList(_diceEnd);
            });
        }
        /// <summary>
        /// Places the branch selector at the last candidate, offset 3 units along the direction
        /// perpendicular in XY to the player-to-node direction, (-y, x). The offset flips when
        /// there is a single candidate. A forced external dice offers a stop-here button too;
        /// otherwise a single path moves at once with index 0.
        /// </summary>
        public void SetUI(List<TreeNode> treeList, bool bBranch)
        {
            _treeList = treeList;
            TreeNode tNode = treeList[treeList.Count - 1];
            Vector3 normalBranch = (tNode.GetPos() - transform.position).normalized;
            Vector3 normalMove = new Vector3(-normalBranch.y, normalBranch.x, normalBranch.z);
            if (treeList.Count - 1 == 0) normalMove = -normalMove;

            if (_diceFromOutSide != -1)
            {
                _playerUI.SetSelectUI(tNode.GetPos(), tNode.GetPos() + normalMove * 3, treeList.Count - 1, tNode.whichBranch
                    , new Action<int>(StartMovingDelegate)
                    , new Action<int>(StopHereDelegate));
                return;
            }

            if (bBranch)
            {
                _playerUI.SetSelectUIYes(tNode.GetPos(), tNode.GetPos() + normalMove * 3, treeList.Count - 1, tNode.whichBranch, new Action<int>(StartMovingDelegate));
            }
            else
                StartMovingDelegate(0);
        }

        public void SetDiceFromOutSide(int dice)
        {
            _diceFromOutSide = dice;
        }

        DragItem _drag = null;
        public DragItem Drag
        {
            set
            {
                _drag = value;
            }
        }
        /// <summary>
        /// Drops any in-progress drag and re-sorts the pack, reports the dice face before
        /// `EndSelect` resets it to 1, then builds the path for the chosen branch. Time advances by
        /// path length times MovingStarveRatio, so longer walks cost more hunger.
        /// </summary>
        public void StartMovingDelegate(int index = 0)
        {

            if (_drag != null)
            {
                _drag.CleanInfo();
                _drag = null;
                packUIM.SortingPack(-1);
            }

            OnStartMoveAction?.Invoke(_diceEnd);

            _pathList = boardM.GetNodeList(_treeList[index].myObject);

            EndSelect(_pathList.Count * GameDef.Get.MovingStarveRatio, true);


        }

        /// <summary>
        /// Stops on the current node: recenters the camera, restores waiting nodes and ends
        /// selection with no time passing and no movement curses.
        /// </summary>
        public void StopHereDelegate(int index)
        {

            _drag = null;
            _cameraM.MoveTo(transform.position);
            boardM.RecoverWatingNodes();

            EndSelect(0, false);

        }

        bool _isMoveOrStop = true;

        /// <summary>
        /// Clears the external dice for the next turn and advances time, which lowers hunger and
        /// may cost HP through curses. `_isMoveOrStop` therefore becomes false if HP dropped to 0
        /// here.
        /// </summary>
        void EndSelect(float time, bool move)
        {
            bool keep = true;

            _isMoveOrStop = move;
            _diceFromOutSide = -1;
            if (time != 0)
            {
                TimeDay += time;
            }

            if (christinaM.Player.Hp <= 0)
            {
                _isMoveOrStop = false;
            }

            _diceEnd = 1;


            if (move)
            {
                List<string> pro = new List<string>();

                // Each curse subscriber is evaluated separately. `Params[0]` is a DropType and
                // `Params[1]` is either a percent chance (item, equip) or a money amount.
                foreach (Func<CurseResult> f in OnStartMoveFunc.GetInvocationList())
                {
                    if (f?.Invoke()?.Result == keep)
                    {
                        Debug.Log($"#Curse# OnStartMoveFunc: goin?");
                        CurseResult res = f();
                        Debug.Log($"#Curse# OnStartMoveFunc: {(DropType)res.Params[0]}");

                        if (res.Params[0] == ((int)DropType.Item))
                        {
                            // Roll 0–99 against the percent. For example, `Params[1]` 30 drops on
                            // rolls 0–29, about a 30% chance.
                            if (UnityEngine.Random.Range(0, 100) < res.Params[1])
                            {
                                string item = packUIM.DropOneItem();
                                Debug.Log($"#Curse# OnStartMoveFunc: {item}");
                                if (item != null)
                                {
                                    pro.Add(string.Format(ScriptLocalization.Map_Curses_Player.DropItem, item));
                                }

                            }
                        }
                        else if (res.Params[0] == ((int)DropType.Equip))
                        {
                            if (UnityEngine.Random.Range(0, 100) < res.Params[1])
                            {
                                string equip = equipUIM.DropAnEquip();
                                if (equip != null)
                                {
                                    pro.Add(string.Format(ScriptLocalization.Map_Curses_Player.DropEquip, equip));
                                }
                            }
                        }

                        else if (res.Params[0] == ((int)DropType.Money))
                        {
                            // Goes through the `Money` setter, so the result is floored at 0 and
                            // `OnMoneyChange` fires. No message is added for money.
                            Money -= res.Params[1];
                        }


                    }
                }

                // Drop messages are shown first and `CB` runs when the dialog closes; with no
                // drops the continuation runs immediately.
                if (pro.Count > 0)
                {
                    dialogUIM.SetWindowActive(CB, pro.ToArray());
                    return;
                }
            }
            CB();
        }
        public void SetMoveOrStop()
        {
            // Publishes the move-or-stop outcome of the last `EndSelect` for the procedure to
            // branch on.
            mainProcedureM.ProcedureOwner.blackboard.SetValue("MoveOrStop", _isMoveOrStop);
        }

        public void EnalbeSelectUIButtons()
        {
            _playerUI.EnableSelectButtons();
        }
        public int GetPathCount()
        {
            return _pathList == null ? 0 : _pathList.Count;
        }

        /// <summary>
        /// Updates the board's current node and centers the background on the path's last node
        /// before walking.
        /// </summary>
        public void StartToMoveByPath(Action end)

        {
            _cb = end;
            boardM.UpdateCurNode();
            boardM.CheckBackGroundCenter(_pathList[_pathList.Count - 1].GetPos());


            StartCoroutine(MoveToPositions(_pathList));
        }

        /// <summary>
        /// Moves 10 units per second with `MoveTowards`, which lands exactly on the target, so the
        /// equality check ends each leg. A forced-event node other than the last stops the walk
        /// there.
        /// </summary>
        IEnumerator MoveToPositions(List<TreeNode> newLocs)
        {

            _playerUI.PlayerStartMoveAnim();
            yield return 0;
            for (int i = 0; i < newLocs.Count; i++)
            {
                while (transform.position != newLocs[i].GetPos())
                {
                    _playerUI.SetPos(
                        Vector3.MoveTowards(transform.position, newLocs[i].GetPos(), 10 * Time.deltaTime)
                    );


                    yield return 0;
                }
                if (newLocs[i].nodeEvent.force && i != newLocs.Count - 1)
                {
                    MoveEnd(true, newLocs, i);
                    yield break;
                }
            }
            MoveEnd(false, newLocs);
        }

        /// <summary>
        /// A forced stop removes the walked nodes including the stop node. For example, five nodes
        /// with force at index 1 leave three, so a later `StartToMoveByPath` continues the rest. A
        /// full walk clears the list and restores the piece background. Both paths release `_cb`.
        /// </summary>
        private void MoveEnd(bool force, List<TreeNode> newLocs, int i = 0)
        {
            if (force)
            {
                boardM.SetCurrentNode(newLocs[i]);
                newLocs.RemoveRange(0, i + 1);
            }
            else
            {
                boardM.SetCurrentNode(newLocs[newLocs.Count - 1]);
                boardM.ReturnPieceBackground();
                newLocs.Clear();
            }

            _playerUI.PlayerActionEndAnim();
            movingUIM.MovePlayerProgress();
            MoveEndAction?.Invoke();
            CB();
        }



        /// <summary>
        /// Counts the death and starts the death animation; the stored continuation waits for a
        /// later `CB`.
        /// </summary>
        public void Dead(Action end)
        {
            OnDeadAction?.Invoke();
            GameDef.Get.DeadTimes++;
            _playerUI.SetDeadAnim();
            _cb = end;
        }





        /// <summary>
        /// Random or event nodes only show the exclamation animation and return, leaving `_cb`
        /// pending for `ShowSentences` or `CB` to release later.
        /// </summary>
        public void PlayAnimBeforeShowSentences(Action end)
        {
            _cb = end;
            TreeNode currentTree = BoardManager.GetCurrentNode();
            Debug.Log($"#Player#{currentTree.nodeEvent.type}" + $"param: {(currentTree.nodeEvent.otherParams == null ? "nothing" : currentTree.nodeEvent.otherParams[0].ToString())}"
                + $"bRandom: {currentTree.nodeEvent.bRandom}");
            if (currentTree.nodeEvent.bRandom || currentTree.nodeEvent.bEventNode)
            {
                _playerUI.SetExclamAnimActive(true);
                //这里有一个动画配合

                return;
            }
            else
            {
                ShowSentences();
            }
        }

        /// <summary>
        /// Boss nodes show the boss line and then the beat-boss confirmation before `CB`. Nodes
        /// with sentences show them in order, and nodes with neither release `CB` at once.
        /// </summary>
        public void ShowSentences()
        {
            TreeNode currentTree = BoardManager.GetCurrentNode();

            if ((currentTree.nodeEvent.sentences != null && currentTree.nodeEvent.sentences.Length != 0)
                || currentTree.bBoss)
            {
                if (currentTree.bBoss)
                {
                    dialogUIM.SetWindowActive(CBBoss, ScriptLocalization.Data_MapInScript_Player.Boss);
                    return;
                }
                else
                {
                    List<string> pro = new List<string>();
                    foreach (LocalizedString str in currentTree.nodeEvent.sentences)
                    {
                        pro.Add((string)str);
                    }
                    dialogUIM.SetWindowActive(CB, pro.ToArray());
                    return;
                }

            }
            CB();

        }

        /// <summary>
        /// Clears the old path highlight and opens the current node's event window. A battle cell
        /// is reported as NullCell when battles are set to be avoided.
        /// </summary>
        public SpriteListEnum ShowCellInfo()
        {
            ShowCellAction?.Invoke();
            boardM.CleanOldPath();
            SpriteListEnum res = boardM.OpenCurrentEventWindow();

            //////////////////////
            /// 无视战斗
            Debug.Log($"#Player# ShowCellInfo type:{res.ToString()} avoid: {GameDef.Get.IsAvoidBattle}");
            if (res == SpriteListEnum.BattleCell && GameDef.Get.IsAvoidBattle)
                return SpriteListEnum.NullCell;
            return res;
        }

        public void AddUnlockEquip(EquipmentEntity equip)
        {
            _unlockEquipsTT.Add(equip);
        }
        public void ClearUnlockEquip()
        {
            _unlockEquipsTT.Clear();
        }

        public List<EquipmentEntity> GetUnlockEquip()
        {
            return _unlockEquipsTT;
        }

        /// <summary>
        /// Replaces the list with one converted from the archive; a null archive leaves it empty.
        /// </summary>
        void ResetUnlockEquipsTT(List<ArchiveEquipmentData> equips)
        {
            _unlockEquipsTT.Clear();
            if (equips != null)
            {
                _unlockEquipsTT = equips.Select(x =>
                {
                    return x.CastToEquipmentEntity();
                }
                ).ToList();
            }

        }


        //////////////////////////////////////////////////////////////////
        //收获
        public void AddForeverEventValue(RoleEventEnum evt, float value)
        {

            //这段代码很重要
            for (int i = 0; i < GameDef.Get.MaxForever; i++)
            {
                if (_foreverEventValue.Count - 1 < i)
                {
                    _foreverEventValue.Add(0);
                }
            }

            switch (evt)
            {
                case RoleEventEnum.AttackOnce:
                    _foreverEventValue[0] += value;
                    movingUIM.SetForeverEvent(0, (int)_foreverEventValue[0]);


                    break;
                case RoleEventEnum.Armor:
                    _foreverEventValue[1] += value;
                    movingUIM.SetForeverEvent(1, (int)_foreverEventValue[1]);




                    break;
                case RoleEventEnum.CritOnce:
                    _foreverEventValue[2] += value;
                    movingUIM.SetForeverEvent(2, (_foreverEventValue[2]));
                    break;


                default:
                    break;
            }

        }

        /// <summary>
        /// With `all`, the level field is set directly to MaxLevel - 1, bypassing the `Level`
        /// setter's wrap and `OnLevelChange`. Either way the procedure takes the visited-boss
        /// route.
        /// </summary>
        public void PassForce(bool all = false)
        {
            if (all)
            {
                _level = GameDef.Get.MaxLevel - 1;
            }

            mainProcedureM.ProcedureOwner.blackboard.SetValue("VisitedBoss", true);
            SendIdleEvent("IdleVisitedBoss");
        }

        public PlayerSave Save()
        {
            // The bonus list is stored by reference, not copied, while unlocked equipment is
            // converted into new archive entries.
            PlayerSave save = new PlayerSave()
            {
                time = _time,
                money = _money,
                starve = _starve,
                deadTimes = GameDef.Get.DeadTimes,
                bossIndex = GameDef.Get.CBossId,
                level = _level,
                battleCounter = GameDef.Get.BattleCounter,
                foreverEventValue = _foreverEventValue,
                heritageInstance = GameDef.Get.HeritageIns
            };
            save.unlockEquipsTT = new List<ArchiveEquipmentData>(_unlockEquipsTT.Select(x =>
            {
                return x.Save();
            }).ToArray());
            return save;
        }
        public PlayerSave SaveForNextLevel()
        {
            // Same as `Save`, except the next level starts at InitTime and gets a freshly created
            // boss index.
            PlayerSave save = new PlayerSave()
            {
                time = GameDef.Get.InitTime,
                money = _money,
                starve = _starve,
                deadTimes = GameDef.Get.DeadTimes,
                bossIndex = GameDef.Get.CreateBossIndex(),
                level = _level,
                battleCounter = GameDef.Get.BattleCounter,
                foreverEventValue = _foreverEventValue,
                heritageInstance = GameDef.Get.HeritageIns
            };
            save.unlockEquipsTT = new List<ArchiveEquipmentData>(_unlockEquipsTT.Select(x =>
            {
                return x.Save();
            }).ToArray());


            return save;
        }
        public PlayerSave SaveForDie()
        {
            // Zeroing through the setter fires `OnMoneyChange`. The death save resets hunger to
            // full, bonuses to three zeros, unlocked equipment to none and clears the continuing
            // monsters.
            Money = 0;
            PlayerSave save = new PlayerSave()
            {
                time = GameDef.Get.InitTime,
                money = _money,
                starve = GameDef.Get.InitStarve,
                deadTimes = GameDef.Get.DeadTimes,
                bossIndex = GameDef.Get.CreateBossIndex(),
                level = _level,
                battleCounter = GameDef.Get.BattleCounter,
                foreverEventValue = new List<float>(new float[3]),
                heritageInstance = GameDef.Get.HeritageIns
            };

            save.unlockEquipsTT = null;


            GameDef.Get.ContinueMonsters = new List<int>();
            return save;
        }

        /// <summary>
        /// A null save becomes a freshly initialised default. Restoration uses the Reset methods,
        /// so curses, the `IsStarve` switch and time-driven hunger loss are all bypassed. The bonus
        /// list is adopted as is and each entry is pushed to the UI. The path is cleared so no
        /// stale walk remains.
        /// </summary>
        public PlayerSave Load(PlayerSave save)
        {
            if (save == null)
            {

                save = new PlayerSave();
                save.Init();


            }


            Debug.Log($"#PlayerSave# init: starve: {save.starve}");
            ResetStarve(save.starve);
            ResetTime(save.time);
            ResetMoney(save.money);
            ResetUnlockEquipsTT(save.unlockEquipsTT);

            if (save.foreverEventValue != null)
            {
                _foreverEventValue = save.foreverEventValue;
                for (int i = 0; i < _foreverEventValue.Count; i++)
                {
                    movingUIM.SetForeverEvent(i, _foreverEventValue[i]);
                }
            }


            GameDef.Get.DeadTimes = save.deadTimes;
            GameDef.Get.CBossId = save.bossIndex;
            _pathList = null;
            GameDef.Get.HeritageIns = save.heritageInstance;
            return save;
        }
    }

}
