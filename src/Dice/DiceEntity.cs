/*
 * Represents one die owned by a role. It keeps a clamped base point, a list of point modifiers, a
 * min/max range, a position in hand or on site, and its own cloned dice ability. The constructor
 * clones the owner's ability for the given id, initializes and binds it, then raises creation
 * hooks on it and on the owner's passive abilities. Toss runs the ability's before-toss hooks,
 * rolls or applies a preset base point, then runs the after-toss hooks. Turn, round and card-draw
 * events are forwarded to the runtime ability, and range changes refresh whichever UI matches the
 * current position.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Ability.Passive;
using RensaNix.SyreTia.Battle;
using RensaNix.SyreTia.UI;
using RensaNix.SyreTia.Utility;
using Object = UnityEngine.Object;

namespace RensaNix.SyreTia.Dice
{
    /// <summary>
    /// 骰子实例
    /// </summary>
    public class DiceEntity
    {
        /// <summary>
        /// 骰子堆叠权重
        /// </summary>
        private const int _TotalWeight = 100000;

        /// <summary>
        /// Shared by all dice. Each construction takes the current value and increments it, so each
        /// new die gets the next number as its Id.
        /// </summary>
        private static int _idSeed;

        /// <summary>
        /// 骰子拥有者
        /// </summary>
        private Role.RoleEntity _owner;

        /// <summary>
        /// 骰子技能
        /// </summary>
        private DiceAbility _diceAbility;

        /// <summary>
        /// 骰子最大点数
        /// </summary>
        private int _maxPoint;

        /// <summary>
        /// 小于0代表不调整，支持+-操作
        /// </summary>
        public int PresetPoint = -1;

        /// <summary>
        /// 骰子基础点数
        /// </summary>
        private int _basePoint;

        /// <summary>
        /// 骰子点数修改器
        /// </summary>
        List<PointModifier> _pointModifiers = new List<PointModifier>();

        private UIHandDiceInfo _uiHandDice;
        private UISiteDiceInfo _uiSiteDice;

        public enum DicePositionType
        {
            Hand,
            Site
        }

        public enum DiceConsumeType
        {
            /// <summary>
            /// 消耗技能(技能面板，主动技能)
            /// </summary>
            Ability,
            /// <summary>
            /// 骰子投掷
            /// </summary>
            Toss,
            /// <summary>
            /// 销毁骰子
            /// </summary>
            Destroy
        }

        /// <summary>
        /// 骰子点数修改器
        /// </summary>
        public class PointModifier
        {
            /// <summary>
            /// Kept by reference in the list, so a caller removes a modifier by passing the same
            /// instance it added.
            /// </summary>
            public int Point;
        }

        public DiceEntity.DicePositionType PositionType;
        public bool CanUse;


        #region Constructors

        private DiceEntity(Role.RoleEntity owner, int abilityId, DiceLoaderType type, int minPoint, int maxPoint, int presetPoint, bool isReady)
        {
            this.Id = _idSeed++;

            this._owner = owner;
            // MaxPoint goes through its setter, which clamps it to at least 1, before the raw
            // _minPoint is stored, so MinPoint's getter caps the minimum at that maximum. The
            // minimum is not clamped to 1 here as the MinPoint setter would do.
            this.MaxPoint = maxPoint;
            this._minPoint = minPoint;
            this.LoaderType = type;
            this.IsReady = isReady;
            this.CanUse = true;
            this.PresetPoint = presetPoint;
            DiceAbility ability = _owner.GetSpecificDiceAbility(abilityId);

            // The owner's ability is cloned and re-initialized so this die gets its own runtime
            // ability. Binding comes before OnCreate, so the creation hooks run on a runtime
            // ability already bound to this die.
            this._diceAbility = (DiceAbility) ability.Clone();
            this._diceAbility.Init();

            this._diceAbility.BindDiceEntity(this);
            OnCreate();
        }
          

        #endregion

        #region Auto Generate Properties

         
        public int Id { get; private set; }
         
        /// <summary>
        /// 当前所在回合数
        /// </summary>
        public int RoundCount { get; private set; }


        /// <summary>
        /// 是否可以使用
        /// </summary>
        public bool IsReady { get; private set; }

        /// <summary>
        /// 当前骰子的UI
        /// </summary>
        public UIHandDiceInfo UIHandDice
        {
            get => _uiHandDice;
            set => _uiHandDice = value;
        }

        /// <summary>
        /// 当前骰子的UI
        /// </summary>
        public UISiteDiceInfo UISiteDice
        {
            get => _uiSiteDice;
            set
            {
                _uiSiteDice = value;
                // The back-reference is written through the new value, so assigning null throws.
                _uiSiteDice.DiceEntity = this;
            }
        }

        public int SiteIndex => _owner.SiteDices.IndexOf(this);

        /// <summary>
        /// 技能类型
        /// </summary>
        public DiceAbilityType Type => _diceAbility.Type;

        /// <summary>
        /// 最大点数
        /// </summary>
        public int MaxPoint {
            get => _maxPoint;
            set
            {
                // Values below 1 become 1. MinPoint and Point read this value, so lowering it also
                // lowers them.
                _maxPoint = Mathf.Clamp(value, 1, Int32.MaxValue);
                RefreshInfo();
            }

        }

        public int BasePoint => _basePoint;

        public int Point
        {
            get
            {
                    // Modifiers are summed and added to the base, then the total is clamped. For
                    // example, base 4 with +3 and -1 on a 1..6 die gives 6.
                    int modifier = 0;
                    foreach (PointModifier pointModifier in this._pointModifiers)
                    {
                        modifier += pointModifier.Point;
                    }

                    return Mathf.Clamp(_basePoint + modifier, MinPoint, MaxPoint);
            }
        }

        /// <summary>
        /// 最小点数
        /// </summary>
        public int MinPoint {
            // Never above MaxPoint: a stored minimum of 5 with MaxPoint lowered to 3 reads as 3.
            get => Mathf.Min(_minPoint, MaxPoint);
            set
            {
                this._minPoint = Mathf.Clamp(value, 1, MaxPoint);
                RefreshInfo();
            }
        }

        /// <summary>
        /// 骰子技能数据
        /// </summary>
        public DiceAbility DiceAbility => _diceAbility;

        /// <summary>
        /// 骰子拥有者
        /// </summary>
        public Role.RoleEntity Owner => _owner;

        /// <summary>
        /// 骰子背板类型
        /// </summary>
        public DiceLoaderType LoaderType { get; private set; }

        private int _minPoint;

        #endregion

        #region Public Static Methods

        /// <summary>
        /// 创建骰子
        /// </summary>
        public static DiceEntity Create(Role.RoleEntity owner,int abilityId, DiceLoaderType type, int minPoint, int maxPoint, int presetPoint, bool isReady)
        {
            return new DiceEntity(owner, abilityId, type, minPoint, maxPoint, presetPoint, isReady);
        }

        public static DiceEntity Create(DiceEntity diceEntity)
        {
            // The copy keeps owner, ability id, loader type, range and preset, but starts not
            // ready, with base point 0 and no modifiers.
            return Create(diceEntity.Owner, diceEntity.DiceAbility.Id, diceEntity.LoaderType,
                diceEntity.MinPoint, diceEntity.MaxPoint, diceEntity.PresetPoint, false);
        }

        #endregion

        /// <summary>
        /// 更改骰子技能
        /// </summary>
        /// <param name="diceAbility"></param>
        public void ChangeAbility(DiceAbility diceAbility)
        {
            // Unlike the constructor, this does not raise creation hooks for the new ability.
            this._diceAbility = (DiceAbility) diceAbility.Clone();
            this._diceAbility.Init();
            this._diceAbility.BindDiceEntity(this);
        }

        #region Public Methods

        /// <summary>
        /// 更改骰子背板类型
        ///
        /// 骰子强化不改变类型,但最大点数会被设置为显示背板类型的最大值
        ///
        /// 强化最大数一定等于背板类型的最大值
        ///
        /// 其他操作可以影响 真实的最大值 和 真实的最小值
        ///
        /// 最大数和最小值一定优先等于背板类型的数值
        /// </summary>
        public void ChangeCardType(CardPointEntity cardPointEntity)
        {
            this.LoaderType = cardPointEntity.LoaderType;

            // Max is set before min so the min clamp uses the new max. With EffectMin 7 and
            // EffectMax 9 on a 1..6 die, setting min first would clamp it to 6; in this order it
            // becomes 7.
            this.MaxPoint = cardPointEntity.EffectMax;
            this.MinPoint = cardPointEntity.EffectMin;
            this.RefreshInfo();
        }

        /// <summary>
        /// 刷新骰子UI
        /// </summary>
        private void RefreshInfo()
        {
            switch (PositionType)
            {
                case DicePositionType.Hand:
                    // The object cast compares the reference itself, bypassing any overloaded ==
                    // on the UI type.
                    if ((object)UIHandDice != null)
                        UIHandDice.Refresh();
                    break;
                case DicePositionType.Site:
                    if (UISiteDice != null)
                        UISiteDice.Refresh();
                    break;
            }
        }

        /// <summary>
        /// 更改骰子拥有者
        /// </summary>
        /// <param name="owner"></param>
        public void ChangeOwner(Role.RoleEntity owner)
        {
            this._owner = owner;
        }


        /// <summary>
        /// 准备骰子
        /// </summary>
        public void SetReady()
        {
            this.IsReady = true;
            // The owner is notified after the flag changes, so its listeners see the die as ready.
            _owner.NotifyReadyHandCardChange();
        }

        /// <summary>
        /// 骰子投掷
        /// </summary>
        public void Toss(Action onToss = null)
        {
            // Steps run as before-toss hooks, roll, caller callback, after-toss hooks, then
            // evaluation. The onToss callback sees the new base point but runs before any
            // after-toss hook.
            DiceAbility.RuntimeAbility.BeforeDiceToss(_owner, this);
            DiceAbility.RuntimeAbility.CheckProbabilityBeforeToss();

            CalculatePoint();
            onToss?.Invoke();

            DiceAbility.RuntimeAbility.CheckProbabilityAfterToss();
            DiceAbility.RuntimeAbility.AfterDiceToss(_owner,this);
            DiceAbility.RuntimeAbility.DeterminacyEvaluate();
        }

        private void OnCreate()
        {
            _diceAbility.RuntimeAbility.RaiseCreate();
            // Every passive ability on the owner is told about each die created, including copies
            // made by Create(DiceEntity).
            foreach (var passiveAbility in _owner.RoleState.PassiveAbilities)
            {
                passiveAbility.RaiseDiceCreate(this);
            }
        }

        public void OnDestroy()
        {
        }

        public bool DetermineDiceConsume(DiceConsumeType type)
        {
            return  _diceAbility.RuntimeAbility.DetermineDiceConsume(_owner, this, type);
        }

        public void OnRoundEnd()
        {
            this._diceAbility.RuntimeAbility.OnRoundEnd();
        }

        public void OnTurnStart()
        {
            this._diceAbility.RuntimeAbility.OnTurnStart();
        }

        /// <summary>
        /// The enumerator comes straight from the runtime ability; the caller drives it.
        /// </summary>
        public IEnumerator OnTurnEnd()
        {
            return _diceAbility.RuntimeAbility.OnTurnEnd();
        }

        public IEnumerator OnCardDraw()
        {
            return _diceAbility.RuntimeAbility.OnCardDraw();
        }

        public bool IsInHand()
        {
            return this.PositionType == DicePositionType.Hand;
        }

        public bool IsInSite()
        {
            return this.PositionType == DicePositionType.Site;
        }

        /// <summary>
        /// 设置基础点骰子的点数
        /// </summary>
        /// <param name="point"></param>
        public int SetBasePoint(int point,bool refreshUI = true)
        {
            // Returns the change actually applied after clamping. For example, base 3 with a
            // request of 10 on a 1..6 die sets 6 and returns 3. Modifiers are not part of this
            // clamp.
            var lastPoint = this._basePoint;
            
            // 最终点数不能小于0
            this._basePoint = Mathf.Clamp(point, this.MinPoint, this.MaxPoint);
            if (refreshUI)
                RefreshInfo();

            return this._basePoint - lastPoint;
        }

        /// <summary>
        /// 增加骰子点数+-
        /// </summary>
        /// <param name="modifier"></param>
        public void AddPointModifier(PointModifier modifier)
        {
            _pointModifiers.Add(modifier);
        }

        /// <summary>
        /// 移除骰子点数+-
        /// </summary>
        /// <param name="modifier"></param>
        public void RemovePointModifier(PointModifier modifier)
        {
            // PointModifier has no Equals override, so Contains and Remove match the same
            // instance. A modifier added twice loses one copy per call.
            if (!_pointModifiers.Contains(modifier))
            {
                Debug.LogWarning("Do not contains this modifier");
                return;
            }

            this._pointModifiers.Remove(modifier);
        }

        public void CleanModifiers()
        {
            this._pointModifiers.Clear();
        }

        /// <summary>
        /// 直接对骰子进行加点
        /// </summary>
        /// <param name="value"></param>
        public void PlusMinus(int value)
        {
            // Changes the base rather than adding a modifier, so the result is clamped and
            // survives CleanModifiers. For example, +3 on a base of 5 with max 6 leaves 6.
            SetBasePoint(_basePoint + value);
        }

        #endregion

        private void CalculatePoint()
        {
            // 优先选择预设的点数
            if (PresetPoint >= 0)
            {
                Debug.Log("Set PresetPoint:" + PresetPoint);
                // A preset takes priority over the roll and is not cleared, so every later toss
                // gives it again until it is changed. It is still clamped, so preset 9 on a 1..6
                // die gives 6. The UI is not refreshed on this path.
                SetBasePoint(PresetPoint, false);
            }
            else
            {
                // The rolled value still goes through SetBasePoint's clamp.
                int point = ZzRandom.Range(MinPoint, MaxPoint + 1);
                Debug.Log("CalculatePoint:" + point);
                SetBasePoint(point);
            }
        }

        #region Methods of Tick

        /// <summary>
        /// 骰子计算相关定时执行
        /// </summary>
        public void TickAction()
        {
            // Counts ticks since creation; nothing here resets it.
            RoundCount++;
        }

        #endregion

        /// <summary>
        /// 获取计算点数
        /// </summary>
        /// <returns></returns>
        public int GetEvaluatePoint()
        {
            // For hand dice, the integer midpoint of the range is used instead of Point. For
            // example, max 6 and min 1 give 3 plus the ability's evaluation bonus. Site dice use
            // Point, modifiers included.
            int point = _diceAbility.RuntimeAbility.Evaluation.Point;
            // 对于手牌骰子来说
            if(PositionType == DicePositionType.Hand)
                return (MaxPoint + MinPoint) / 2 + point;

            return Point + point;
        }

        public Transform GetEffectRoot()
        {
            // The UI for the current position must be assigned; any other position value throws.
            switch (PositionType)
            {
                case DicePositionType.Hand:
                    return this.UIHandDice.EffectRoot;
                case DicePositionType.Site:
                    return this.UISiteDice.EffectRoot;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
