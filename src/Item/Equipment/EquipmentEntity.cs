/*
 * Represents one piece of equipment, with its stats and abilities, and applies it to a player role
 * and removes it again. Init turns the archived passive data into passive ability objects and
 * initializes the dice abilities. Equip then adds Attack, Hp, Crit and InitArmor modifiers to the
 * role's attributes, remembers each modifier, and installs the dice and passive abilities. Unequip
 * uses those remembered modifiers and the stored role to undo this, so Equip must come first.
 * Price and BasePrice read the DataManager's cached equipment row keyed by (Id, Level), so that
 * row must exist for the current Id and Level.
 */
using System.Collections.Generic;
using System.Linq;
using RensaNix.SyreTia.Ability.Passive;
using RensaNix.SyreTia.Battle;
using RensaNix.SyreTia.Data;
using RensaNix.SyreTia.Data.Base;
using RensaNix.SyreTia.Data.Equip;
using RensaNix.SyreTia.Dice;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.Role;
using UnityEngine;

namespace RensaNix.SyreTia.Item.Equipment {
public class EquipmentEntity {
    public int Id {
        get => _id;
        set => _id = value;
    }

    public string Name {
        get => _name;
        set => _name = value;
    }

    public string Description {
        get => _description;
        set => _description = value;
    }

    public Sprite Icon {
        get => _icon;
        set => _icon = value;
    }

    public int Price {
        get {
            var dataManager = GameManagerEntry.GetManager<DataManager>();
            // The same (Id, Level) row supplies BasePrice and the ranges that Hp and Attack are
            // measured against.
            EquipmentData itemcsv = dataManager.EquipmentDataCache[new Vector2Int(this.Id, this.Level)];
            int sum = this.BasePrice;
            // Each dice ability adds its attach percent times 20, truncated to an int; for
            // example, a percent of 0.37 adds 7.
            foreach (DiceAbility ability in this.DiceAbilities) {
                float percent = ability.AttachNum.GetPercent();
                sum += (int)(percent * 20f);
            }

            // This counts the passive objects built by Init, not the archived data, so before Init
            // no passive adds to the price.
            sum += this.PassiveAbilities.Count * 10;
            float hpPercent = itemcsv.Hp.GetPercent(this.Hp);
            float attackPercent = itemcsv.Attack.GetPercent(this.Attack);
            // Each term is truncated on its own; for example, hpPercent 0.35 adds 3 and
            // attackPercent 0.35 adds 5, giving 8 rather than the 8.75 the combined sum would
            // give.
            sum += (int)(hpPercent * 10f) + (int)(attackPercent * 15f);
            return sum;
        }
    }

    /// <summary>
    /// 提升攻击
    /// </summary>
    public int Attack {
        get => _attack;
        set => _attack = value;
    }

    /// <summary>
    /// 提升生命 负数为减
    /// </summary>
    public int Hp {
        get => _hp;
        set => _hp = value;
    }

    /// <summary>
    /// 暴击率
    /// </summary>
    public float Crit {
        get => _crit;
        set => _crit = value;
    }

    /// <summary>
    /// 初始装甲值
    /// </summary>
    public int InitArmor { get; set; }

    /// <summary>
    /// 装备的职业id -1表示所有职业
    /// </summary>
    public int ClassId { get; set; }

    /// <summary>
    /// 装备种子
    /// </summary>
    public int Seed;
    /// <summary>
    /// 装备等级 (酒馆里的概念 有星级的概念)
    /// </summary>
    public int Level;
    /// <summary>
    /// 商店建造对应可购买次数的价格
    /// </summary>
    public int BuildUpPrice;

    // 基础价格
    public int BasePrice {
        get {
            var dataManager = GameManagerEntry.GetManager<DataManager>();
            return dataManager.EquipmentDataCache[new Vector2Int(this.Id, this.Level)].BasePrice;
        }

    }

    // 受动技能数据列表
    public List<ArchivePassiveData> PassiveAbilityDatas {
        // Filled from the archive; Init creates one BasePassiveAbility per entry.
        get => _passiveAbilityDatas;
    }

    // 攻击方式列表
    public List<DiceAbility> DiceAbilities {
        get => _diceAbilities;
    }

    // 受动技能列表
    public List<BasePassiveAbility> PassiveAbilities {
        get => _passiveAbilities;
    }

    /// <summary>
    /// Filled only by Init, which appends one ability per data entry on each call.
    /// </summary>
    private List<BasePassiveAbility> _passiveAbilities = new List<BasePassiveAbility>();
    private List<DiceAbility> _diceAbilities = new List<DiceAbility>();
    private List<ArchivePassiveData> _passiveAbilityDatas = new List<ArchivePassiveData>();

    private int _id;
    private string _name;
    private string _description;
    private Sprite _icon;
    private int _attack;
    private int _hp;
    private float _crit;
    /// <summary>
    /// Each modifier that Equip adds is kept here so that Unequip can remove it through its Owner.
    /// </summary>
    private List<AttributeModifier> _attributeModifiers;
    /// <summary>
    /// Set by Equip and read by Unequip, which needs a role that has already been equipped.
    /// </summary>
    private PlayerRole _playerRole;

    /// <summary>
    /// 锁定回合数
    /// </summary>
    private int _lockCount;
    /// <summary>
    /// Read-only here; InitLockCount sets it and TickLockCount lowers it.
    /// </summary>
    public int LockCount {
        get => _lockCount;
    }

    /// <summary>
    /// Only the modifier list is created here; the other lists are created in their field
    /// initializers.
    /// </summary>
    public EquipmentEntity() {
        _attributeModifiers = new List<AttributeModifier>();
    }
    
    /// <summary>
    /// 初始化
    /// </summary>
    public void Init() {
        // 骰子能力初始化
        foreach (DiceAbility ability in _diceAbilities)
            ability.Init();
        // 初始化受动技能
        foreach (ArchivePassiveData data in _passiveAbilityDatas) {
            var passiveAbility = BasePassiveAbility.Create(data, data.Parameters, BasePassiveAbility.PassiveAbilityAttachType.Equip);
            // The effective flag is copied from the archive so that the state written by Save
            // comes back on load.
            passiveAbility.IsEffective = data.IsEffective;
            _passiveAbilities.Add(passiveAbility);
        }
    }

    /// <summary>
    /// 装备装备
    /// </summary>
    /// <param name="role">装备到哪个角色</param>
    public void Equip(PlayerRole role) {
        _playerRole = role;
        // Stats of zero are skipped, so no empty modifier is added for them.
        if (_attack != 0) {
            RoleAttribute attribute = _playerRole.RoleState.GetAttribute(AttributeName.Attack);
            AttributeModifier addAttackModifier = new AttributeModifier(_attack, 0, Modifier.Persistent);
            attribute.AddModifier(ModifierType.Equipment, addAttackModifier);
            _attributeModifiers.Add(addAttackModifier);
        }

        if (_hp != 0) {
            RoleAttribute attribute = _playerRole.RoleState.GetAttribute(AttributeName.Hp);
            AttributeModifier addHpModifier = new AttributeModifier(_hp, 0, Modifier.Persistent);
            attribute.AddModifier(ModifierType.Equipment, addHpModifier);
            _attributeModifiers.Add(addHpModifier);
            // A positive Hp bonus is also passed to TakeEffect as DamageType.True; a negative
            // bonus only changes the attribute.
            if (_hp > 0)
                _playerRole.RoleState.TakeEffect(_hp, DamageType.True);
        }

        // Crit is a float, so it is compared with Approximately instead of an exact test against
        // zero.
        if (!Mathf.Approximately(_crit, 0)) {
            RoleAttribute attribute = _playerRole.RoleState.GetAttribute(AttributeName.Crit);
            AttributeModifier attributeModifier = new AttributeModifier(_crit, 0, Modifier.Persistent);
            attribute.AddModifier(ModifierType.Equipment, attributeModifier);
            _attributeModifiers.Add(attributeModifier);
        }

        if (InitArmor != 0) {
            RoleAttribute attribute = _playerRole.RoleState.GetAttribute(AttributeName.InitArmor);
            AttributeModifier attributeModifier = new AttributeModifier(InitArmor, 0, Modifier.Persistent);
            attribute.AddModifier(ModifierType.Equipment, attributeModifier);
            _attributeModifiers.Add(attributeModifier);
        }

        for (int i = 0; i < _diceAbilities.Count; i++) {
            DiceAbility ability = _diceAbilities[i];
            _playerRole.RoleState.AddDiceAbility(ability);
        }

        foreach (BasePassiveAbility passiveAbility in _passiveAbilities) {
            _playerRole.RoleState.InstallPassiveAbility(passiveAbility);
        }
    }

    /// <summary>
    /// 取消装备
    /// </summary>
    public void Unequip() {
        foreach (AttributeModifier attributeModifier in _attributeModifiers) {
            // Owner is the attribute that the modifier was added to in Equip.
            attributeModifier.Owner.RemoveModifier(ModifierType.Equipment, attributeModifier);
        }

        if (_diceAbilities.Count != 0) {
            for (int i = 0; i < _diceAbilities.Count; i++) {
                _playerRole.RoleState.RemoveDiceAbility(_diceAbilities[i]);
                // Only the first normal card point bound to this ability's Id is found, and its
                // LoaderType cast to int selects the slot to unbind.
                var data = _playerRole.RoleState.NormalCardPointDatas.FirstOrDefault(pointData => pointData.BindAbility == _diceAbilities[i].Id);
                if (data != null) {
                    _playerRole.UnbindDiceAbility((int)data.LoaderType);
                }
            }
        }

        if (_passiveAbilities.Count != 0) {
            foreach (var passiveAbility in _passiveAbilities) {
                _playerRole.RoleState.UninstallPassiveAbility(passiveAbility);
            }
        }
    }

    // 保存装备
    public ArchiveEquipmentData Save() {
        // Only the identity, seed, lock count and per-passive flags are written; stats and
        // abilities are rebuilt by CastToEquipmentEntity in Load.
        return new ArchiveEquipmentData() {
            Id = this._id,
            Level = this.Level,
            Seed = this.Seed,
            LockCount = this._lockCount,
            // 保存受动技能状态
            PassiveStatuses = this.PassiveAbilities.Select(ability => new ArchiveEquipmentData.PassiveStatus() {
                IsEffective = ability.IsEffective,
                Index = ability.Index
            }).ToList()
        };
    }
    
    /// <summary>
    /// 加载装备
    /// </summary>
    public static EquipmentEntity Load(ArchiveEquipmentData data) {
        return data.CastToEquipmentEntity();
    }
    
    /// <summary>
    /// 设置锁定次数
    /// </summary>
    public void InitLockCount(int count) {
        _lockCount = count;
    }

    /// <summary>
    /// 执行锁定
    /// </summary>
    public void TickLockCount() {
        // The count stops at 0 and never becomes negative.
        if (_lockCount > 0) {
            _lockCount--;
        }
    }

    /// <summary>
    /// 是否适合某个职业
    /// </summary>
    public bool IsSuitableClass(int classId) {
        // A ClassId of -1 matches every class.
        if (ClassId == -1) {
            return true;
        }
        return ClassId == classId;
    }
}
}
