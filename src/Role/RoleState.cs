/*
 * Holds one combatant's battle state: a table of named attributes that every stat getter reads
 * back, plus dice abilities, active and passive abilities, rewards, gifts, and buffs split into an
 * equipment group and a per-round group. Damage flows through TakeEffect. It picks a damage-taken
 * evaluation by damage type, lets armor absorb physical damage, applies the result to Hp through
 * TakeRealEffect and the lock-checked Hp setter, and reports the outcome to the battle achievement
 * manager. Rewards install their buffs into the Equip group, round buffs go into the Round group,
 * and TickRound ages round modifiers and round buffs. The Raise and Call methods forward battle
 * events to cached buffs and, for some events, to gifts and passive abilities. The constructor
 * must build the attributes before the crit calculator, which wraps the Crit attribute.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DG.Tweening;
using Sirenix.Utilities;
using UnityEngine;
using RensaNix.SyreTia.Ability.Active;
using RensaNix.SyreTia.Ability.Passive;
using RensaNix.SyreTia.Battle;
using RensaNix.SyreTia.Battle.Prob;
using RensaNix.SyreTia.Battle.Utility;
using RensaNix.SyreTia.Dice;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.Map.Battle.Achievement;
using RensaNix.SyreTia.Map.Battle.Buff;
using RensaNix.SyreTia.Map.Battle.Buff.Entity;
using RensaNix.SyreTia.Map.Battle.Gift;
using RensaNix.SyreTia.Map.Battle.Gift.Entity;
using RensaNix.SyreTia.Map.Battle.Item;
using RensaNix.SyreTia.Utility;
using Object = System.Object;

namespace RensaNix.SyreTia.Role {
    [Serializable]
    public class RoleState {
        public Texture2D Image;
        private string _name;
        /// <summary>
        /// These raw stats only seed the attribute table in InitAttribute. After construction the
        /// public getters read the attributes, so later changes to these fields do not reach them.
        /// </summary>
        private int _maxHp;
        private int _attack;
        private float _crit;
        private int _initArmor;
        private float _critMultiple;
        private float _defenseDamageTaken;
        /// <summary>
        /// Two lists keyed by attach kind, Tmp and Equip, both created in InitAbility;
        /// DiceAbilities and TmpDiceAbilities index this dictionary directly and would throw before
        /// it exists.
        /// </summary>
        private Dictionary<DiceAbility.AttachType, List<DiceAbility>> _diceAbilities;

        private List<BasePassiveAbility> _passiveAbilities = new List<BasePassiveAbility>();
        private List<BaseActiveAbility> _activeAbilities = new List<BaseActiveAbility>();
        private List<RewardEntity> _rewardEntities = new List<RewardEntity>();
        private Dictionary<AttributeName, RoleAttribute> _attributes;

        #region 骰子战斗动作

        /// <summary>
        /// Coroutine actions run for a dice battle; the constructor seeds the list with
        /// AttackAction.
        /// </summary>
        public List<DiceBattleAction> BattleAction;
        public DamageType DiceBattleAttackType;

        #endregion

        /// <summary>
        /// Gifts are notified of cast damage, defense and crit events by the Raise methods below.
        /// </summary>
        public List<BaseGift> GiftCache = new List<BaseGift>();
        public bool TriggerFatigue = true;
        private List<CardPointEntity> _cardPointDatas;
        /// <summary>
        /// Derived from the card point list minus its Fourth-loader entry; only the CardPointDatas
        /// setter rebuilds it, so it stays null until SetCardPoint runs.
        /// </summary>
        private List<CardPointEntity> _normalCardPointDatas;
        /// <summary>
        /// Consulted by the Hp setter; LockHpDown also makes TakeEffect skip applying damage at
        /// all.
        /// </summary>
        private bool _lockHpUp;
        private bool _lockHpDown;

        private CritCalculator _critCalc;

        /// <summary>
        /// Order matters here: InitAttribute builds the table, InitCalc wraps its Crit attribute,
        /// InitContainer creates the buff groups, and InitAbility creates the dice lists before
        /// adding the default Equip ability.
        /// </summary>
        public RoleState(string name, int maxHp, int attack, float crit, int initArmor, float critMultiple,
            float defenseDamageTaken) {
            _name = name;
            _maxHp = maxHp;
            _attack = attack;
            _crit = crit;
            _initArmor = initArmor;
            _critMultiple = critMultiple;
            _defenseDamageTaken = defenseDamageTaken;
            BattleAction = new List<DiceBattleAction>();
            BattleAction.Add(AttackAction);
            DiceBattleAttackType = DamageType.Physical;
            InitAttribute();
            InitCalc();
            InitContainer();
            InitAbility();
        }

        #region Attributes

        public string Name {
            get { return _name; }
        }

        public List<CardPointEntity> CardPointDatas {
            get { return _cardPointDatas; }
            // Setting the list also rebuilds NormalCardPointDatas by filtering out entries whose
            // LoaderType is Fourth.
            private set {
                _cardPointDatas = value;
                _normalCardPointDatas = _cardPointDatas.Where(data => data.LoaderType != DiceLoaderType.Fourth)
                    .ToList();
            }
        }

        public List<CardPointEntity> NormalCardPointDatas {
            get { return _normalCardPointDatas; }
        }

        /// <summary>
        /// Ratio of current to maximum read from the same Hp attribute, e.g. 30 of 40 gives 0.75.
        /// </summary>
        public float HpPercent {
            get {
                var attribute = GetAttribute(AttributeName.Hp);
                return attribute.CurrentValue / attribute.MaxValue;
            }
        }

        /// <summary>
        /// Sums Amount over every entry, including the Fourth entry that SetCardPoint appends;
        /// SetCardPoint must have run first, because the list is null before.
        /// </summary>
        public int MaxDiceRepository {
            get { return CardPointDatas.Sum(data => data.Amount); }
        }

        public int Hp {
            get { return (int) GetAttribute(AttributeName.Hp).CurrentValue; }
            // A lowering write is dropped while LockHpDown is set, and a raising write while
            // LockHpUp is set, each judged against the current Hp; e.g. Hp 10 with LockHpUp
            // ignores a set to 15. Accepted writes go to the attribute's CurrentValue, which the
            // getter truncates to int.
            private set {
                if (_lockHpDown && value < Hp) {
                    Debug.Log("Hp down is Locked");
                    return;
                }

                if (_lockHpUp && value > Hp) {
                    Debug.Log("Hp up is Locked");
                    return;
                }

                GetAttribute(AttributeName.Hp).CurrentValue = value;
            }
        }

        /// <summary>
        /// Read from MaxValue; ReduceDamageTakenByArmor writes the armor left after absorbing a hit
        /// back into this attribute's BaseValue.
        /// </summary>
        public int Armor {
            get { return (int) GetAttribute(AttributeName.Armor).MaxValue; }
        }

        public int InitArmor {
            get { return (int) GetAttribute(AttributeName.InitArmor).MaxValue; }
            // The setter writes BaseValue but the getter reads MaxValue, so the value read back is
            // whatever the attribute derives from the new base.
            set {
                var attribute = GetAttribute(AttributeName.InitArmor);
                attribute.BaseValue = value;
            }
        }

        public float CritMultiple {
            get { return GetAttribute(AttributeName.CritMultiple).MaxValue; }
        }

        public float DefenseDamageTaken {
            get { return GetAttribute(AttributeName.DefenseDamageTaken).MaxValue; }
        }

        public int MaxHp {
            get { return (int) GetAttribute(AttributeName.Hp).MaxValue; }
        }

        public int Attack {
            get { return (int) GetAttribute(AttributeName.Attack).MaxValue; }
        }

        public int TotalPointPlusMinus {
            get {
                return (int) GetAttribute(AttributeName.TotalPointPlusMinus).MaxValue;
            }
        }

        public float Crit {
            get { return GetAttribute(AttributeName.Crit).MaxValue; }
        }

        /// <summary>
        /// Equip-attached dice abilities only; temporary ones live in TmpDiceAbilities and are
        /// removed by CleanTmpDiceAbilities.
        /// </summary>
        public List<DiceAbility> DiceAbilities {
            get { return _diceAbilities[DiceAbility.AttachType.Equip]; }
        }


        public List<DiceAbility> TmpDiceAbilities {
            get { return _diceAbilities[DiceAbility.AttachType.Tmp]; }
        }

        public List<BaseActiveAbility> ActiveAbilities {
            get { return _activeAbilities; }
        }

        public List<BasePassiveAbility> PassiveAbilities {
            get { return _passiveAbilities; }
        }

        public List<RewardEntity> RewardEntities {
            get { return _rewardEntities; }
        }


        public Dictionary<BuffAttachType, List<BaseBuffEntity>> BuffCacheDict { get; private set; }

        public CritCalculator CritCalc {
            get { return _critCalc; }
        }

        public bool LockHpUp {
            get { return _lockHpUp; }
            set { _lockHpUp = value; }
        }

        public bool LockHpDown {
            get { return _lockHpDown; }
            set {
                _lockHpDown = value;
                Debug.Log("LockHpDown:" + value);
            }
        }

        /// <summary>
        /// Any instance that is not a MonsterState counts as a player.
        /// </summary>
        public bool IsPlayer {
            get { return !(this is MonsterState); }
        }

        /// <summary>
        /// Equip holds reward buffs added by AddReward; Round holds buffs added by AddRoundBuff and
        /// aged by TickRound.
        /// </summary>
        private void InitContainer() {
            BuffCacheDict = new Dictionary<BuffAttachType, List<BaseBuffEntity>>();
            BuffCacheDict.Add(BuffAttachType.Equip, new List<BaseBuffEntity>());
            BuffCacheDict.Add(BuffAttachType.Round, new List<BaseBuffEntity>());
        }

        private void InitAbility() {
            _diceAbilities = new Dictionary<DiceAbility.AttachType, List<DiceAbility>>();
            _diceAbilities.Add(DiceAbility.AttachType.Tmp, new List<DiceAbility>());
            _diceAbilities.Add(DiceAbility.AttachType.Equip, new List<DiceAbility>());
            // Every role therefore starts with one Equip dice ability in DiceAbilities.
            var diceAbility = DiceAbility.Create(DiceAbility.AttachType.Equip, 0, new float[] { }, 0);
            AddDiceAbility(diceAbility);
        }

        private void InitAttribute() {
            _attributes = new Dictionary<AttributeName, RoleAttribute>();
            // Hp is built as a VariableAttribute and is the only attribute whose CurrentValue is
            // read here; every other stat is read through MaxValue.
            var hpAttribute = new VariableAttribute(AttributeName.Hp, _maxHp, 1);
            _attributes.Add(AttributeName.Hp, hpAttribute);

            var attackAttribute = new StrengthAttribute(AttributeName.Attack, _attack);
            _attributes.Add(AttributeName.Attack, attackAttribute);

            // These attributes take non-positive damage or point adjustments as base values (the
            // damage ones through EvaluateDamage and EvaluateDamageTaken), so they are created
            // with minValue of negative infinity.
            var totalPointPlusMinusAttribute = new StrengthAttribute(AttributeName.TotalPointPlusMinus,
                minValue: float.NegativeInfinity);
            _attributes.Add(AttributeName.TotalPointPlusMinus, totalPointPlusMinusAttribute);

            var magicDamageTakenAttribute = new StrengthAttribute(AttributeName.MagicDamageTaken,
                minValue: float.NegativeInfinity);
            _attributes.Add(AttributeName.MagicDamageTaken, magicDamageTakenAttribute);

            var magicDamageAttribute = new StrengthAttribute(AttributeName.MagicDamage,
                minValue: float.NegativeInfinity);
            _attributes.Add(AttributeName.MagicDamage, magicDamageAttribute);

            var physicalDamageAttribute = new StrengthAttribute(AttributeName.PhysicalDamage, 1,
                minValue: float.NegativeInfinity);
            _attributes.Add(AttributeName.PhysicalDamage, physicalDamageAttribute);

            var physicalDamageTakenAttribute = new StrengthAttribute(AttributeName.PhysicalDamageTaken, 1,
                minValue: float.NegativeInfinity);
            _attributes.Add(AttributeName.PhysicalDamageTaken, physicalDamageTakenAttribute);

            var critAttribute = new StrengthAttribute(AttributeName.Crit, _crit);
            _attributes.Add(AttributeName.Crit, critAttribute);

            // MultipleAttack starts at 1, so AttackAction hits once unless the attribute's value
            // is raised.
            var doubleAttackAttribute = new StrengthAttribute(AttributeName.MultipleAttack, 1);
            _attributes.Add(AttributeName.MultipleAttack, doubleAttackAttribute);

            var defenseAttribute = new StrengthAttribute(AttributeName.Armor);
            _attributes.Add(AttributeName.Armor, defenseAttribute);

            var armorGainAttribute = new StrengthAttribute(AttributeName.ArmorGain,
                minValue: float.NegativeInfinity);
            _attributes.Add(AttributeName.ArmorGain, armorGainAttribute);

            var defenseInitAttribute = new StrengthAttribute(AttributeName.InitArmor, _initArmor);
            _attributes.Add(AttributeName.InitArmor, defenseInitAttribute);

            //暴击系数
            var critMultipleAttribute = new StrengthAttribute(AttributeName.CritMultiple, _critMultiple, 1);
            _attributes.Add(AttributeName.CritMultiple, critMultipleAttribute);

            var defenseDamageTaken = new StrengthAttribute(AttributeName.DefenseDamageTaken, _defenseDamageTaken,
                float.MinValue);
            _attributes.Add(AttributeName.DefenseDamageTaken, defenseDamageTaken);
        }

        private void InitCalc() {
            // The calculator keeps the Crit attribute object, so this must run after InitAttribute
            // has filled the table.
            _critCalc = new CritCalculator(GetAttribute(AttributeName.Crit));
        }

        /// <summary>
        /// Calls Release on each attribute; the ability, reward, gift and buff lists are left
        /// untouched.
        /// </summary>
        public void Release() {
            foreach (var value in _attributes.Values) {
                value.Release();
            }
        }

        /// <summary>
        /// Throws KeyNotFoundException for a name not added in InitAttribute.
        /// </summary>
        public RoleAttribute GetAttribute(AttributeName name) {
            return _attributes[name];
        }

        #endregion


        #region 实际操控

        public void ResetState() {
            // Goes through the Hp setter, so an active LockHpUp or LockHpDown can block the reset.
            Hp = MaxHp;
        }

        public void InitState(int hp) {
            Hp = hp;
        }

        /// <summary>
        /// Map effects use True damage, so they skip damage-taken evaluation and armor.
        /// </summary>
        public int[] TakeMapEffect(int effect) {
            return TakeEffect(effect, DamageType.True);
        }

        /// <summary>
        /// Non-negative effects (heals) pass through unchanged; only negative values are evaluated.
        /// </summary>
        public int EvaluateMagicEffect(int effect) {
            if (effect < 0) {
                return EvaluateMagicDamageTaken(effect);
            }

            return effect;
        }

        public int EvaluatePhysicalEffect(int effect) {
            if (effect < 0) {
                return EvaluatePhysicalDamageTaken(effect);
            }

            return effect;
        }

        public int EvaluateMagicDamageTaken(int damageTaken) {
            return EvaluateDamageTaken(damageTaken, AttributeName.MagicDamageTaken);
        }

        public int EvaluatePhysicalDamageTaken(int damageTaken) {
            return EvaluateDamageTaken(damageTaken, AttributeName.PhysicalDamageTaken);
        }

        /// <summary>
        /// Damage is non-positive here; a positive value is logged and returned unchanged. The
        /// switch only logs an unexpected attribute name and carries on. The raw damage is written
        /// as the attribute's BaseValue, and MaxValue is read back as the adjusted damage.
        /// </summary>
        private int EvaluateDamageTaken(int damageTaken, AttributeName attributeName) {
            if (damageTaken > 0) {
                Debug.LogWarning($"Damage should <=0, now is {damageTaken}");
                return damageTaken;
            }

            switch (attributeName) {
                case AttributeName.MagicDamageTaken:
                    break;
                case AttributeName.PhysicalDamageTaken:
                    break;
                default:
                    Debug.LogError($"Attribute:{attributeName} is Error");
                    break;
            }

            var attribute = GetAttribute(attributeName);
            attribute.BaseValue = damageTaken;
            var maxValue = attribute.MaxValue;

            // Values within 0.01 of a whole number snap to it before the int cast, so -5.996
            // becomes -6 instead of truncating to -5; outside that band the cast truncates toward
            // zero, e.g. -7.6 becomes -7.
            var round = Mathf.RoundToInt(maxValue);
            if (Mathf.Abs(maxValue - round) < 0.01f) {
                maxValue = round;
            }

            // The clamp keeps the result at or below zero, so adjustments can cut damage to 0 but
            // never turn it into healing.
            return Mathf.Clamp((int) maxValue, int.MinValue, 0);
        }

        public int EvaluateMagicDamage(int damage) {
            return EvaluateDamage(damage, AttributeName.MagicDamage);
        }

        public int EvaluatePhysicalDamage(int damage) {
            return EvaluateDamage(damage, AttributeName.PhysicalDamage);
        }

        /// <summary>
        /// Same flow as EvaluateDamageTaken but without snapping, so -5.996 truncates to -5.
        /// </summary>
        private int EvaluateDamage(int damage, AttributeName attributeName) {
            if (damage > 0) {
                Debug.LogWarning($"Damage should <=0, now is {damage}");
                return damage;
            }

            switch (attributeName) {
                case AttributeName.MagicDamage:
                    break;
                case AttributeName.PhysicalDamage:
                    break;
                default:
                    Debug.LogError($"Attribute:{attributeName} is Error");
                    break;
            }

            var attribute = GetAttribute(attributeName);
            attribute.BaseValue = damage;
            return Mathf.Clamp((int) attribute.MaxValue, int.MinValue, 0);
        }

        public int[] TakeTrueEffectPercent(float percent) {
            // Example: MaxHp 40 and percent -0.02 gives (int)(-0.8) = 0, which becomes -1 so the
            // effect is never zero. A percent of exactly 0 also takes the else branch and yields
            // -1.
            var effect = (int) (MaxHp * percent);
            if (effect == 0) {
                if (percent > 0) {
                    effect = 1;
                }
                else {
                    effect = -1;
                }
            }

            return TakeEffect(effect, DamageType.True);
        }

        /// <summary>
        /// Returns {requested effect, actual Hp change}. With Hp already 0 nothing is applied and
        /// {0, 0} comes back, so a role at 0 Hp is not healed here. The two values differ when a
        /// lock drops the write, e.g. Hp 10 with LockHpUp and effect 5 returns {5, 0}.
        /// </summary>
        public int[] TakeRealEffect(int effect) {
            Debug.Log($"{_name} take real effect {effect}");
            if (Hp == 0) {
                return new int[2];
            }

            var currentHp = Hp;
            Hp += effect;
            return new[] {effect, Hp - currentHp};
        }

        /// <summary>
        /// Returns requested effect, actual Hp change, and damage after type evaluation but before
        /// armor. Heals (effect &gt;= 0) skip evaluation, and their third value repeats the
        /// request.
        /// </summary>
        public int[] TakeEffect(int effect, DamageType type) {
            Debug.Log($"TakeEffect:{effect}, type:{type}");
            if (effect >= 0) {
                var healResult = TakeRealEffect(effect);
                return new int[] {healResult[0], healResult[1], healResult[0]};
            }

            // Under LockHpDown no Hp change is made. Physical damage is still evaluated for the
            // third value, but armor is untouched, AddCrit is not called and no achievement event
            // is raised.
            if (LockHpDown) {
                Debug.Log("LockHpDown is ture, damage is immune");
                var evaluatedDamage = effect;
                if (type == DamageType.Physical) {
                    evaluatedDamage = EvaluatePhysicalDamageTaken(effect);
                }

                return new[] {effect, 0, evaluatedDamage};
            }

            var damageTaken = 0;
            var shouldTakeDamage = 0;
            switch (type) {
                case DamageType.True:
                    damageTaken = effect;
                    shouldTakeDamage = damageTaken;
                    break;
                case DamageType.Magic:
                    damageTaken = EvaluateMagicDamageTaken(effect);
                    shouldTakeDamage = damageTaken;
                    break;
                // PhysicalDamageTaken adjusts first, then armor absorbs what it can, so the third
                // value is pre-armor; e.g. evaluated -8 against 5 armor applies -3 and reports -8.
                // AddCrit runs on every physical hit that reaches this branch.
                case DamageType.Physical:
                    shouldTakeDamage = EvaluatePhysicalDamageTaken(effect);
                    damageTaken = ReduceDamageTakenByArmor(shouldTakeDamage);
                    _critCalc.AddCrit();
                    break;
                default:
                    damageTaken = effect;
                    shouldTakeDamage = damageTaken;
                    break;
            }

            var takeRealEffect = TakeRealEffect(damageTaken);
            var damageTakenTuple = new[] {takeRealEffect[0], takeRealEffect[1], shouldTakeDamage};

            // The achievement manager receives the same array instance that is returned to the
            // caller.
            var achievementManager = GameManagerEntry.GetManager<BattleAchievementManager>();
            achievementManager.RaiseRoleTakeDamage(this, damageTakenTuple);

            return damageTakenTuple;
        }

        /// <summary>
        /// Armor soaks damage and keeps any remainder. With armor 5 and damage -8 the total is -3,
        /// armor base becomes 0 and -3 is returned. With armor 10 and damage -4 the total is 6,
        /// armor base becomes 6 and 0 is returned.
        /// </summary>
        private int ReduceDamageTakenByArmor(int damageTaken) {
            var attribute = GetAttribute(AttributeName.Armor);
            var armor = (int) attribute.MaxValue;
            var totalValue = armor + damageTaken;
            attribute.BaseValue = Mathf.Max(totalValue, 0);
            return Mathf.Min(totalValue, 0);
        }

        /// <summary>
        /// Runs Init on Equip abilities only; temporary abilities are not touched.
        /// </summary>
        public void InitDiceAbility() {
            foreach (var ability in DiceAbilities) {
                ability.Init();
            }
        }

        /// <summary>
        /// The list is chosen by the ability's own Attach value. There is no duplicate check, so
        /// the same instance added twice appears twice.
        /// </summary>
        public void AddDiceAbility(DiceAbility diceAbility) {
            _diceAbilities[diceAbility.Attach].Add(diceAbility);
        }


        public void RemoveDiceAbility(DiceAbility diceAbility) {
            _diceAbilities[diceAbility.Attach].Remove(diceAbility);
        }

        /// <summary>
        /// Buffs are installed before the merge check, with Init first only when init is true. If a
        /// held reward shares the TrueId and the new one CanMerge, it merges into the first match,
        /// and neither the reward nor its buffs join the lists. Otherwise the reward is stored and
        /// its buffs join the Equip group.
        /// </summary>
        public void AddReward(RewardEntity rewardEntity, bool init) {
            rewardEntity.SetOwner(this);
            rewardEntity.BuffEntities.ForEach(entity => {
                if (init) {
                    entity.Init();
                }

                entity.Install();
            });

            var any = _rewardEntities.Any(reward => reward.TrueId == rewardEntity.TrueId);
            if (any && rewardEntity.CanMerge()) {
                var mergeReward = _rewardEntities.First(reward => reward.TrueId == rewardEntity.TrueId);
                mergeReward.Merge(rewardEntity);
            }
            else {
                _rewardEntities.Add(rewardEntity);
                BuffCacheDict[BuffAttachType.Equip].AddRange(rewardEntity.BuffEntities);
            }
        }

        /// <summary>
        /// Reseeding ZzRandom with the seed makes a seed taken from PreRandomRemoveReward pick the
        /// same index, as long as the reward list has not changed in between. An empty list returns
        /// null.
        /// </summary>
        public RewardEntity RandomRemoveReward(int seed) {
            ZzRandom.InitState(seed);
            if (_rewardEntities.Count > 0) {
                var index = ZzRandom.Range(0, _rewardEntities.Count);
                return RemoveRewardWithMerge(_rewardEntities[index]);
            }

            return null;
        }

        /// <summary>
        /// Dry run of RandomRemoveReward: draws a fresh seed and picks a reward the same way. It
        /// returns {seed, chosen Id, chosen Seeds[0]} without removing anything, or null when the
        /// list is empty.
        /// </summary>
        public List<int> PreRandomRemoveReward() {
            var rangeSeed = RandomUtility.RandomIntInFloat();
            ZzRandom.InitState(rangeSeed);
            if (_rewardEntities.Count > 0) {
                var index = ZzRandom.Range(0, _rewardEntities.Count);
                var removeRewardWithMerge = PreRemoveRewardWithMerge(_rewardEntities[index]);
                var reward = new List<int>();
                reward.Add(rangeSeed);
                reward.Add(removeRewardWithMerge.Id);
                reward.Add(removeRewardWithMerge.Seeds[0]);
                return reward;
            }

            return null;
        }

        /// <summary>
        /// A mergeable reward merged more than once loses one merge through its own
        /// RandomRemoveMerge and stays in the list. Otherwise the whole reward is removed and its
        /// buffs destroyed.
        /// </summary>
        public RewardEntity RemoveRewardWithMerge(RewardEntity rewardEntity) {
            Debug.Log("RemoveRewardWithMerge:" + rewardEntity.Id);
            RewardEntity removeRewardEntity = null;
            if (rewardEntity.CanMerge()) {
                if (rewardEntity.MergeTime > 1) {
                    removeRewardEntity = rewardEntity.RandomRemoveMerge();
                }
                else {
                    removeRewardEntity = RemoveReward(rewardEntity, true);
                }
            }
            else {
                removeRewardEntity = RemoveReward(rewardEntity, true);
            }

            return removeRewardEntity;
        }

        /// <summary>
        /// Mirrors RemoveRewardWithMerge without removing anything here: multi-merged rewards
        /// answer with PreRandomRemoveMerge, all others return themselves.
        /// </summary>
        public RewardEntity PreRemoveRewardWithMerge(RewardEntity rewardEntity) {
            Debug.Log("RemoveRewardWithMerge:" + rewardEntity.Id);
            RewardEntity removeRewardEntity = null;
            if (rewardEntity.CanMerge()) {
                if (rewardEntity.MergeTime > 1) {
                    removeRewardEntity = rewardEntity.PreRandomRemoveMerge();
                }
                else {
                    removeRewardEntity = rewardEntity;
                }
            }
            else {
                removeRewardEntity = rewardEntity;
            }

            return removeRewardEntity;
        }

        /// <summary>
        /// Each buff is uninstalled, destroyed when destroy is true, and dropped from the Equip
        /// group before the reward leaves the list.
        /// </summary>
        public RewardEntity RemoveReward(RewardEntity rewardEntity, bool destroy) {
            Debug.Log("Thorough RemoveReward:" + rewardEntity.Id);
            rewardEntity.BuffEntities.ForEach(entity => {
                entity.Uninstall();
                if (destroy) {
                    entity.Destroy();
                }
            });

            rewardEntity.BuffEntities.ForEach(buff => BuffCacheDict[BuffAttachType.Equip].Remove(buff));
            _rewardEntities.Remove(rewardEntity);
            return rewardEntity;
        }

        /// <summary>
        /// Index records the list position at install time; UninstallActiveAbility does not
        /// renumber the abilities that remain.
        /// </summary>
        public void InstallActiveAbility(BaseActiveAbility activeAbility) {
            _activeAbilities.Add(activeAbility);
            activeAbility.Index = _activeAbilities.Count - 1;
        }

        public void UninstallActiveAbility(BaseActiveAbility activeAbility) {
            _activeAbilities.Remove(activeAbility);
        }

        /// <summary>
        /// The passive is equipped with this role, and the list is re-sorted after every add or
        /// remove.
        /// </summary>
        public void InstallPassiveAbility(BasePassiveAbility passiveAbility) {
            _passiveAbilities.Add(passiveAbility);
            passiveAbility.Equip(this);
            //排序,Index从小到大
            SortPassiveByIndex();
        }

        /// <summary>
        /// Ascending Index via subtraction; List.Sort is not stable, so passives with equal Index
        /// may change relative order.
        /// </summary>
        public void SortPassiveByIndex() {
            _passiveAbilities.Sort((left, right) => left.Index - right.Index);
        }

        public void UninstallPassiveAbility(BasePassiveAbility passiveAbility) {
            _passiveAbilities.Remove(passiveAbility);
            passiveAbility.Unequip();
            SortPassiveByIndex();
        }


        /// <summary>
        /// The role entity is set before Install; RemoveRoundBuff clears it only after Uninstall.
        /// </summary>
        public void AddRoundBuff(BaseBuffEntity buffEntity, RoleEntity roleEntity) {
            buffEntity.SetRoleEntity(roleEntity);
            buffEntity.Install();
            BuffCacheDict[BuffAttachType.Round].Add(buffEntity);
        }

        public void RemoveRoundBuff(BaseBuffEntity buffEntity) {
            buffEntity.Uninstall();
            buffEntity.SetRoleEntity(null);
            BuffCacheDict[BuffAttachType.Round].Remove(buffEntity);
        }

        /// <summary>
        /// Applies to both the Equip and the Round buff groups.
        /// </summary>
        public void SetBuffRoleEntity(RoleEntity roleEntity) {
            foreach (var buffList in BuffCacheDict.Values) {
                buffList.ForEach(entity => { entity.SetRoleEntity(roleEntity); });
            }
        }

        public void CallBuffBattleStart() {
            foreach (var buffList in BuffCacheDict.Values) {
                buffList.ForEach(entity => { entity.OnBattleStart(); });
            }
        }

        /// <summary>
        /// Walks backward so each removal does not shift entries not yet visited.
        /// </summary>
        public void CleanTmpDiceAbilities() {
            for (var index = TmpDiceAbilities.Count - 1; index >= 0; index--) {
                RemoveDiceAbility(TmpDiceAbilities[index]);
            }
        }

        /// <summary>
        /// Yields each buff's enumerator in turn, so under a Unity coroutine each buff's handler
        /// finishes before the next one starts.
        /// </summary>
        public IEnumerator RaiseBuffMonsterDead() {
            foreach (var value in BuffCacheDict.Values) {
                foreach (var entity in value) {
                    yield return entity.RaiseMonsterDead();
                }
            }
        }

        public IEnumerator RaiseBattleWin() {
            foreach (var value in BuffCacheDict.Values) {
                foreach (var entity in value) {
                    yield return entity.RaiseBattleWin();
                }
            }
        }

        public void RaiseBuffTurnStart() {
            foreach (var buffList in BuffCacheDict.Values) {
                buffList.ForEach(entity => { entity.RaiseTurnStart(); });
            }
        }

        public void CallBuffBattleEnd() {
            foreach (var buffList in BuffCacheDict.Values) {
                buffList.ForEach(entity => { entity.OnBattleEnd(); });
            }
        }

        /// <summary>
        /// Buffs, then gifts, receive the same DamageInfo instance.
        /// </summary>
        public void RaiseCastDamage(DamageInfo damageInfo) {
            foreach (var buffList in BuffCacheDict.Values) {
                buffList.ForEach(entity => { entity.RaiseCastDamage(damageInfo); });
            }

            foreach (var gift in GiftCache) {
                gift.RaiseCastDamage(damageInfo);
            }
        }

        public IEnumerator RaiseDefense() {
            foreach (var gift in GiftCache) {
                yield return gift.RaiseDefense();
            }
        }

        /// <summary>
        /// Gifts first, then passive abilities; buffs are not notified of crits.
        /// </summary>
        public void RaiseCrit() {
            foreach (var gift in GiftCache) {
                gift.RaiseCrit();
            }

            foreach (var ability in PassiveAbilities) {
                ability.RaiseDealCrit();
            }
        }

        public IEnumerator RaiseBuffAfterSettleAction() {
            foreach (var value in BuffCacheDict.Values) {
                foreach (var entity in value) {
                    yield return entity.RaiseAfterSettleAction();
                }
            }
        }

        public IEnumerator RaiseBuffTurnEnd() {
            foreach (var value in BuffCacheDict.Values) {
                foreach (var entity in value) {
                    yield return entity.RaiseTurnEnd();
                }
            }
        }

        /// <summary>
        /// Each attribute's round modifiers tick and are removed once timed out. Round buffs tick
        /// the same way, and timed-out ones go through RemoveRoundBuff. Both loops run backward
        /// because entries are removed during iteration.
        /// </summary>
        public void TickRound() {
            foreach (var value in _attributes.Values) {
                var modifiers = value.GetAttributeModifiers(ModifierType.Round);
                for (var index = modifiers.Count - 1; index >= 0; index--) {
                    var modifier = modifiers[index];
                    modifier.Tick();
                    if (modifier.IsTimeout()) {
                        value.RemoveModifier(ModifierType.Round, modifier);
                    }
                }
            }

            var roundBuffCache = BuffCacheDict[BuffAttachType.Round];
            for (var index = roundBuffCache.Count - 1; index >= 0; index--) {
                var buffEntity = roundBuffCache[index];
                buffEntity.TickRound();
                if (buffEntity.IsTimeOut()) {
                    RemoveRoundBuff(buffEntity);
                }
            }
        }

        /// <summary>
        /// Removes every round modifier and empties the Round buff group. Unlike RemoveRoundBuff,
        /// these buffs are not uninstalled here.
        /// </summary>
        public void ClearRoundEffect() {
            foreach (var value in _attributes.Values) {
                var modifiers = value.GetAttributeModifiers(ModifierType.Round);
                for (var index = modifiers.Count - 1; index >= 0; index--) {
                    value.RemoveModifier(ModifierType.Round, modifiers[index]);
                }
            }

            BuffCacheDict[BuffAttachType.Round].Clear();
        }

        /// <summary>
        /// Clears round modifiers only on the first attribute whose Name matches, then stops.
        /// </summary>
        public void ClearAttributeRoundEffect(AttributeName attributeName) {
            foreach (var value in _attributes.Values) {
                if (value.Name == attributeName) {
                    var modifiers = value.GetAttributeModifiers(ModifierType.Round);
                    for (var index = modifiers.Count - 1; index >= 0; index--) {
                        value.RemoveModifier(ModifierType.Round, modifiers[index]);
                    }

                    break;
                }
            }
        }

        /// <summary>
        /// Hp at or below zero counts as dead.
        /// </summary>
        public bool IsDead() {
            return Hp <= 0;
        }

        public bool IsFullHp() {
            return Hp == MaxHp;
        }

        public bool CheckCrit() {
            return _critCalc.CheckCrit();
        }

        /// <summary>
        /// The hit count is read from self's RoleState, not this instance, and the loop runs while
        /// i &lt; MaxValue, so 1 gives one hit and 2.5 gives three (i = 0, 1, 2). Each hit first
        /// stops if either side is dead. It then plays the "Attack" animation, whose callback casts
        /// the dice battle effect and shakes the timeline, and waits for the enemy's reaction.
        /// </summary>
        public IEnumerator AttackAction(RoleEntity self, RoleEntity enemy) {
            var timelineManager = GameManagerEntry.GetManager<BattleTimelineManager>();
            var multipleAttack = self.RoleState.GetAttribute(AttributeName.MultipleAttack);
            for (var i = 0; i < multipleAttack.MaxValue; i++) {
                if (enemy.IsDead() || self.IsDead()) {
                    yield break;
                }

                yield return self.PlayAnimation("Attack",
                    () => {
                        self.CastDiceBattleEffect(enemy, true);
                        timelineManager.PlayShake();
                    });
                yield return enemy.OnTakeDiceBattleEffect();
            }
        }

        /// <summary>
        /// Groups Equip buffs by Id, and the first entity in each group builds a combined
        /// description for that group; the result has one line per Id.
        /// </summary>
        public string GetMergeRewardTips() {
            var builder = new StringBuilder();
            var buffCache = BuffCacheDict[BuffAttachType.Equip];
            var enumerable = buffCache
                .GroupBy(entity => entity.Id)
                .Select(grp => {
                    var list = grp.ToList();
                    return list[0].CombineDesc(list);
                });
            enumerable
                .ForEach(desc => { builder.AppendLine(desc); });
            return builder.ToString();
        }

        /// <summary>
        /// The gift manager builds the gift from id and parameters; repeated ids are stored as
        /// separate gifts.
        /// </summary>
        public void AddGift(int id, int[] parameters) {
            var giftManager = GameManagerEntry.GetManager<GiftManager>();
            var gift = giftManager.CreateGift(id, parameters);
            GiftCache.Add(gift);
        }

        public void PrintStatus() {
            Debug.Log("Name:" + _name);
            Debug.Log("MaxHp:" + MaxHp);
            Debug.Log("Current HP:" + Hp);
            Debug.Log("Crit:" + Crit);
            Debug.Log("Attack:" + Attack);
            Debug.Log("Init Armor:" + InitArmor);
            Debug.Log("Buff Status");
            foreach (var buff in BuffCacheDict[BuffAttachType.Equip]) {
                Debug.Log(
                    $"Id:{buff.Id}, parameters:{ArrayUtility.PrintFloat(buff.Parameters.ToList())}");
            }

            Debug.Log("Dice Ability");
            foreach (var ability in DiceAbilities) {
                Debug.Log(
                    $"Id:{ability.Id}, params:{ArrayUtility.PrintFloat(ability.Parameters.ToList())}");
            }

            Debug.Log("Passive Ability");
            foreach (var ability in PassiveAbilities) {
                Debug.Log(
                    $"Id:{ability.Id}, params:{ArrayUtility.PrintFloat(ability.Parameters.ToList())}");
            }
        }

        /// <summary>
        /// Copies the input so the caller's list is not altered, then appends a Fourth-loader
        /// entry, which NormalCardPointDatas excludes and MaxDiceRepository counts.
        /// </summary>
        public void SetCardPoint(List<CardPointEntity> cardPointEntities) {
            var list = new List<CardPointEntity>(cardPointEntities);
            var cardPointEntity = new CardPointEntity(DiceLoaderType.Fourth, 10, 1, 0, 0);
            list.Add(cardPointEntity);
            CardPointDatas = list;
        }

        /// <summary>
        /// Returns the first temporary ability with the id, or logs and returns null.
        /// </summary>
        public DiceAbility FindTmpDiceAbility(int id) {
            var ability = TmpDiceAbilities.FirstOrDefault(tmpAbility => tmpAbility.Id == id);
            if (ability == null) {
                Debug.Log("Can't find tmp Ability:" + id);
            }

            return ability;
        }

        #endregion

        /// <summary>
        /// Signature shared by AttackAction and every BattleAction entry: a coroutine given the
        /// acting role and its target.
        /// </summary>
        public delegate IEnumerator DiceBattleAction(RoleEntity self, RoleEntity enemy);
    }
}
