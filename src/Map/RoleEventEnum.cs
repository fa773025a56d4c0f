using UnityEngine;

namespace RensaNix.SyreTia.Map
{
    //碰撞钩子事件
    public enum RoleEventEnum
    {
        //角色
        Gain = 4, //增益
        /// <summary>
        /// The source order does not follow the values. Every entry here has an explicit, distinct
        /// number, and new entries need an unused one.
        /// </summary>
        MainEvent = 5,//主事件
        RandomEvent = 22,//随机事件
        ControlDice = 6, //获得控制骰子
        StartABattle = 7,//战斗
        SetATreasure = 8,//宝箱
        StartCook = 11, //起烹饪事件
        //角色
        Hp = 0, //生命
        /// <summary>
        /// 58 is declared beside Hp (0) for grouping only. Lookups depend on the numbers, not the
        /// position in the list.
        /// </summary>
        HpPercent = 58, //生命百分比
        MaxHp = 32, //生命上限
        MaxHpPercent = 57,//生命上限百分比
        Starve = 1, //饥饿值
        Money = 2, //金钱
        Armor = 3,//护盾
        AttackOnce = 9,//次最终伤害加X
        CritOnce = 10,//下次暴击点数加X
        ArmorPercent = 59,  //护盾百分比
        AttackPercent = 60, //攻击百分比

        //消耗转换
        ArmorToItem = 43, //消耗1%护盾，获取道具

        /// <summary>
        /// The conversion entries are scattered across 12 to 62. Check for an unused value before
        /// adding one.
        /// </summary>
        ItemToItemOrEquip = 12,//消耗道具
        ItemToCoin = 27,//上交道具
        ItemToHp = 31, //消耗所有道具回血

        StarveToItemOrEquip = 13,//消耗饥饿值 WW
        StarveToItemOrEquipOrMonster = 14,//消耗饥饿值
        StarveToMonsterOrNoEvent = 15,//消耗饥饿值
        StarveToMonsters = 16,
        StarveProb = 38,
        StarveToHp = 39,//饥饿转生命
        StarveToAttackR = 40,//x%伤害
        StarveToCritR = 41,//X%
        StarveToItem = 45,//（xx源）给道具
        StarveToChoose = 49,
        StarveToArmor = 50,//炫饥饿变护盾
        StarveToCoin = 51,
        HpToChoose = 17,
        HpProb = 33,
        HpToStarve = 34,
        HpToArmor = 35,
        HpToCritR = 36,

        HpToAttackR = 37,
        HpToCoin = 42, //扣血赠送钱币

        HpToItem = 44,

        CoinToChoose = 26, // ？ 点击获得一个奖励：道具、装备、赌徒卡
        CoinToItemOrEquip = 18,//付钱买道具/装备
        CoinToHp = 19,//付钱加血
        CoinToStarve = 20,
        CoinToCyanCard = 46,//  投钱心态赌徒卡（可换装备）、紫色赌徒卡（ 战斗获得额外的钱，分享卡划掉题目后出现，战斗后用）、红色（ 战斗开始时可意外死亡）    
        CoinToPurpleCard = 47,
        CoinToRedCard = 48,

        GetItemOrEquip = 21, //打工获得装备
        GetCyanCard = 28,  //获得赌徒卡
        GetPurpleCard = 29,
        GetRedCard = 30,
        GetEachCard = 25, //获得粉白蓝 三张赌徒卡

        LoseAnItem = 24, //打针者丢物品

        StartElitesBattle = 52,//进入精英战
        DropAnItemOrEat = 53,//发福卡
        DropAnReward = 62,//掉落一个物品或食物     
        /// <summary>
        /// Another name for DropAnReward (62): a main event question with it rolls the reward to
        /// drop beforehand and hands the seed on to the DropAnReward event.
        /// </summary>
        DropAward = DropAnReward,
        //免疫、反转、避免或影响
        AvoidBattle = 56,  //免疫战斗效果
        LowerThanARecoverHp = 54, //你恢复生命值少于 A 时 回复 A 值
        AvoidNegativeEvents = 55, //避免负面事件

        SpecialForRandomEvt = 61,  //只在随机事件触发。

        //结束
        EventNowEnd = 63, //立刻结束
        /// <summary>
        /// The last immediate event: EventManager.SetEvent runs every type up to this value at
        /// once and turns larger ones (the combat results from 100) into continuing events.
        /// </summary>
        GetDiceToCard = 64,
        /// <summary>
        /// Combat results sit at 100 and above, apart from the map events below 64. 101 is
        /// unassigned.
        /// </summary>
        Attack = 100,   //普通攻击总伤害[物理伤害]
        Crit = 102, //暴击伤害 
        ArmorContinue = 103,  //护盾继续
        /// <summary>
        /// EventEnd is 104. It is a different value from EventNowEnd, which is 63.
        /// </summary>
        EventEnd = 104,
    }
}
