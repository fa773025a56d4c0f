namespace RensaNix.SyreTia.Ability
{
    /// <summary>
    /// One value per active ability class; AbilityManager maps each value to its class, and the
    /// number is the ability's Id in class data, saves and the active ability table, so every
    /// value is explicit and must not change. The numbers follow the abilities' effect names
    /// (ActiveAbility_1_a ... ActiveAbility_8_b): 1 and 2 are the warrior's, 3 and 4 the rogue's,
    /// 5 and 6 the mage's.
    /// </summary>
    public enum ActiveAbilityType
    {
        ConsumeHpReplenishDice = 1, //消耗生命，补充骰子
        DestroyBothDice = 2, //消灭我的手牌与对手的场地骰子
        BurnOnesBoats = 3, //破釜沉舟，本回合增加物理伤害与受到的物理伤害
        ModifySDamageAllDamageTaken = 4, //随机打出手牌骰子并增加攻击力
        DamageByTossDice = 5, //通过丢骰子来给对手造成伤害
        DamageByRemoveArmor = 6, //按护盾造成伤害并结束回合
        Active7 = 7, //消灭手牌，向对手牌库加入陷阱骰子
        Active8 = 8, //回复生命，双方抽牌并打出
    }
}
