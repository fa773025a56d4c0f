using UnityEngine;

namespace RensaNix.SyreTia.Ability
{
    using RensaNix.SyreTia.Battle;
    using RensaNix.SyreTia.Battle.Events;
    using RensaNix.SyreTia.Role;
    using RensaNix.SyreTia.Map.GameFramework.Pool;
    using RensaNix.SyreTia.Map;

    /// <summary>
    /// Values are explicit or run on from the entry before, and stored or configured data refers to
    /// them by number, so reordering or inserting entries shifts every implicit value after the
    /// change.
    /// </summary>
    public enum DiceAbilityType
    {
        /// <summary>
        /// The numbering has gaps: 4, 10, 11, 12 and 19 are unassigned.
        /// </summary>
        Normal = 0,      // 直接结算点数
        TakeAttack = 1, // 生效时造成伤害
        Heal = 2,       // 生效时回复生命
        AttackUp = 3,   // 点数转攻击力
        RandomRetossSiteDice = 5,// 重投场上随机点数骰子
        RandomDestroyHandDice = 6, // 随机消灭手牌中点数骰子
        RandomDestroySiteDice = 7,// 随机消灭场上骰子
        ReplenishHandDice = 8,  // 生效时给自己补充骰子到手牌
        ToMaxPointWhenLess = 9, // 骰子点数视作点数最大值骰子，点数小于X时生效
        RetossSelfMinDice = 13, // 使自己（或对手）手牌中点数最小的骰子重随机
        RetossEnemyMaxDice = 14,// 使自己（或对手）手牌中点数最大的骰子重随机
        IncreaseSelfTotalPoint = 15,//增减自己的总点数
        ReduceEnemyTotalPoint = 16,//增减对手的总点数
        RepatriateSiteDice = 17, //将对方场地的骰子弹回手牌
        CloneSelf = 18, //复制自己的效果
        IncreasePointByDiceCount = 20, // 场地中有与此骰子点数相同的骰子时，点数加X
        ForceTossDices = 21, // 强行投掷所有对方场上不能投掷的骰子,自己的此骰子除外
        DontDestroy = 22, // 被消灭时不销毁，若投掷则依然生效
        ToMinPoint = 23, // 视为点数最小骰子
        HealRoundEnd = 24, // 战斗的话 回合结束后回复自己X生命并重随机至摇到自己最大点数
        ModifyEnemyHpBeenDestroy = 25, //合规 对手HP 手牌中的骰子被消灭时，减X点生命
        ModifySelfHpBeenDestroy = 26, // 生成时对自己的生命造成X点伤害
        IncreasePointDiceDestroy = 27, // 消灭所有手中点数大于等于X的骰子得X点 
        IncreasePointSelfDice = 28,//消灭自己所有手中点数大于等于X的骰子得X点
        DontDestroyIncreasePoint = 29,//自己不会某血，且点数+X
        CritModify = 30,//修改暴击点数及暴击数
        ReplenishDiceBeenDestroy = 31, //骰子被消灭后补充骰子
        ModifyAttackSiteLess = 32,//修改对对方造成的伤害 场上骰子小于
        ModifyHpSiteLess = 33,//对自己造成伤害 场上骰子小于
        ModifySelfArmor = 34,//修改护甲
        BackToHand = 35, //骰子收回
        ModifyHpByArmor = 36, //对自己造成伤害 护甲大于1

        /// <summary>
        /// Implicit from here: DiceAbility37 takes 37 and each following entry adds one, so
        /// DiceAbility54 is 54.
        /// </summary>
        DiceAbility37, // 投掷出自己最小的点，获得X护甲 
        DiceAbility38, // 投掷出自己最大的点数，对方失去X护甲 
        DiceAbility39, // 投掷出自己最小的点，摧毁对方一个骰子 
        DiceAbility40, // 投掷出自己最大的点，摧毁对方一个骰子 
        DiceAbility41, // 投掷骰子点数和>X，无法投掷的骰子仍能投掷 
        DiceAbility42, // 消灭场上任意点数骰子，视它为X点骰子投掷，消灭场上任意点数骰子 
        DiceAbility43, // 视敌方回合最大的点数为X点，若为自己点数最大、且敌方点数不大于X，则NNN 
        DiceAbility44, // 按点数增加骰子，下一疲劳后消失，点数效果失效 
        DiceAbility45, // 无敌方骰子，视为1点 
        DiceAbility46, // 生成后，视它为6点摧毁钱垂乙美林。留存：敌方工具菜单不可用 
        DiceAbility47, // 生成后，直接摧毁点数最高的骰子（不结算） 
        DiceAbility48, // 如果消灭场上所有点数相同的牌，会生成N点骰子，回合开始时消失 
        DiceAbility49, // 生成一个7点骰子，回合开始时消失 
        DiceAbility50, // 生成时，使场地中X个随机骰子的点数+1 
        DiceAbility51, // 生成时，使场地中X个随机骰子的点数-1 
        DiceAbility52, // 朝敌方投掷此骰子NNN 
        DiceAbility53, // 视为场上最大点数骰子，若自己生命满则会生成 
        DiceAbility54, // 场上任意位置的一个骰子投掷十次，取最大点数，然后重新摇点 

        /// <summary>
        /// DiceAbility55 is 55 by counting on from DiceAbility54. Nothing is 56, because the next
        /// entry sets 57 explicitly.
        /// </summary>
        DiceAbility55, // 自己最大点数乘以自己所有骰子个数等于X，生命恢复2X 
        /// <summary>
        /// The explicit 57 restarts the count, so DiceAbility58 to DiceAbility75 take 58 to 75.
        /// </summary>
        DiceAbility57 = 57, // 视为点数最小的骰子 
        DiceAbility58, // 视为5点骰子，消灭敌方所有5点骰子 
        DiceAbility59, // 将1点骰子骰子视为点数最大的骰子 
        DiceAbility60, // 复制自己，下阶段并非消失，视为4点骰子 
        DiceAbility61, // 若敌方获得护甲，让对方失去2倍护盾效果 
        DiceAbility62, // 将敌方最大-小于X的骰子视为与之点数相等的骰子 
        DiceAbility63, // 点数等于敌方生命值的点数减半 
        DiceAbility64, // 生成骰子，视为敌方和自己生命值大的多的点数 
        DiceAbility65, // 每摧毁一个骰子生成一个点数相同的骰子 
        DiceAbility66, // 生成时使场上生命最小的骰子生命+X
        DiceAbility67, // 你被打一下：场上骰子中，摇掷自己生命值最低的骰子 A 点，并不能投掷 
        DiceAbility68, // 胜结算：对方得 B 的无来源伤害，若对方生命大于 B，则自己生命 - B/2 

        DiceAbility69, // 回合 A 时 回合B-C
        DiceAbility70, //1 生成时使场地骰子全为X点
        DiceAbility71, //2 投掷时视对方骰子数+X 
        DiceAbility72, //3 调换一张对方手牌骰子和自己手牌骰子的点数，不能改变手牌上限 
        DiceAbility73, //4 投掷时场上骰子数大于敌方X，使敌方场地骰子-1 
        DiceAbility74, //5 若敌方摧毁X个骰子，摧毁己方所有手牌骰子,对手-X，自己+X 
        DiceAbility75, //6 结算前，生成N点骰子

        /// <summary>
        /// The 200 block starts at 200 and is kept apart from the lower range, so the lower block
        /// can grow to 199 without overlapping it.
        /// </summary>
        DiceAbility200 = 200, // 自己的骰子视为所有5结算时自己总点数增加X点又20%概率 做大点数且最小点数 结算时造成Y点伤害
        DiceAbility201 = 201, //  投掷时，结算为X点 结算前生成一个Y点骰子 
        /// <summary>
        /// Implicit from 202 onward, so DiceAbility220 is 220. An inserted entry would renumber
        /// everything after it.
        /// </summary>
        DiceAbility202, //  投掷前生成一个X点骰子和Y点骰子 
        DiceAbility203, // 生命最大的骰子视为最欠点 
        DiceAbility204, // X总点数对方+总点数对方骰子数 损失X护甲 
        DiceAbility205, // 投掷时摧毁场上所有骰子 
        DiceAbility206, // 投掷时生成多个随机骰子
        DiceAbility207, // 投掷时生成X个4点骰子并去除自己最小点数然后生成1 
        DiceAbility208, // 结算后，摧毁此卡，使所有骰子点数摧毁 
        DiceAbility209, // 投掷时对方手牌骰子视为点数最低 
        DiceAbility210, // 投掷时对方场上骰子视为点数最低 
        DiceAbility211, // 每投掷1个骰子视为X点骰子 
        DiceAbility212, // 对方获得护甲后，球N点骰子至已获得护甲的带下 
        DiceAbility213, // 复制自己，点数-1 
        DiceAbility214, // 你投掷出一单点数骰子时，敌方生命会-10-回合数 
        DiceAbility215, // 此骰子随机摧毁击杀X 
        DiceAbility216, // 你被打一次，场上骰子中，点数X与自己相同的骰子直接视为1 
        DiceAbility217, // 投掷时对方会死 
        DiceAbility218, // 不能被摧毁 
        DiceAbility219, // 若投掷出X-Y则击怪，若投掷出Y则坚固盾牌(敌方）
        DiceAbility220,  // 若投掷出1点，则转全部骰子视为1点
    }
}
