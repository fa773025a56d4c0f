using UnityEngine;

namespace RensaNix.SyreTia.Ability
{
    /// <summary>
    /// The values start at 2, and 1, 6, 7 and 27 are unassigned. Entries are stored by number, so
    /// renaming one is harmless but renumbering one is not.
    /// </summary>
    public enum PassiveAbilityType
    {
        SuperMasochism=2,//无畏抗争（最大血量为10以下，被攻击时尝试走完游戏这一路，必定多一个5的手牌，进度为1）
        TotalPointModifier=3,//点数："1"点骰子的点数视为1.1点，进度为1（不做）
        ModifyMagicDamageTaken=4, //你受到魔法伤害降低X（不做）
        GodOfWar=5,//战争之神1步1点骰子变原来激活技能，进度为3
        Sadist = 8, //虐待狂  每回合开始投掷一枚一次性的X点骰子(当对方的宠物数为0)，进度为4（不做）
        DamageImmunityDiffLess=9,//差值小于等于X则伤害免疫）（不做）
        ReplenishSelfHandLess=10,//每回合开始时，如果自己的手牌数小于等于A，补充一枚骰子到手牌X（不做）
        HealBeforePointSettle=11,//比大小后结算前，回复X生命
        ReverseHealBeforePointSettle=12,//结算前损失X血量
        AttackUpHandMore=13,//手牌大于自己时，每掷一次：攻击力+X//暂时不制作
        DamageBack=14,//作为相同属性中的一个镖，反杀对手，每回合只可以反多次(进度为-5未实际应用反杀非自己回合)
        AttackUpTakeAttack=15,//骰子占领区域，输，暴击/十倍攻击力，进度为5
        HealAfterBeenAttack=16,//回复X点生命值(进度）
        DoubleAttack=17,//胜利双倍攻击（像隼）（进度-6（敌方胜利，无法充分验证敌方失败是否也触发））
        AttributeUpEnemyHandLess=18,//敌方手牌小于敌方时，攻击+X
        ReplenishEnemyHandLess=19,//敌方手牌少于自己时，补充一个骰子到手牌
        DestroyHandBeenAttack=20,//当手牌被覆盖后，消灭手牌骰子（未实现效果表现）
        TakeEffectAfterSettle=21,//当对方获得积分时，胜利（每回合胜利一次）
        AttackUpDiceCount=22,//攻击越小伤害越高
        InjuredUpSettleFail=23,//5+，小于5-3如果误触游戏结算失败（进度为3）
        AttackUpActionEnd=24,//有人第二次行动结束时，攻击时只受敌方当前回合骰子影响
        ReplenishDiceAttackUpSettleWin=25,//每结算一次结算时：手牌小于等于自己，补充骰子
        AttackDownPointUp=26,//3敌方比我装满我少一个如果敌方胜利，获得等同于我方点数的攻击力（暂时不制作）
        ModifyAttackHpAggregate=28,//如果生命和等于X,攻击时取消所有正负面效果
        ModifyMagicDamage=29,//魔法伤害X%
        ModifyPhysicalDamage=30,//物理伤害X%
        ModifyPhysicalDamageTaken=31,//受到X%物理伤害
        ModifyArmorGain=32,//获得护盾值
        ModifyHandByArmorChange=33,//护盾值发生改变时
        ToGainArmorAction=34,//行动转化为护盾值
        ToHealAction=35,//行动转化为治疗效果
        ToMagicDamageAction=36,//行动转化为魔法伤害
        PhysicalDamageByArmor=37,//你的伤害值等于X%血量*当前护盾值
        DamageByDiceBeDestroy=38,//对方骰子消散造成伤害
        FullDicesHpLess=39,//对方骰子满员生命低时，伤害提升
        DamageBySiteDiceCount=40,//没满：自己场上骰子击数（否则减）
        ModifyTotalPointByDiceBeDestroy=41,//自己骰子销毁，对方总点数一定
        ModifyDamageOverTotalPoint=42,//你攻击时攻击力加上对方总点数1%
        /// <summary>
        /// Passive43 takes 43, counting on from ModifyDamageOverTotalPoint = 42. Each following
        /// entry adds one, so Passive115 is 115.
        /// </summary>
        Passive43,
        Passive44,//血量大于10消灭骰子
        Passive45,
        Passive46, //收到治疗效果X%添加护甲
        Passive47, //血量小于X，每回合开始护甲+
        Passive48, //护甲大于X，每回合结束生命+
        Passive49, //物理伤害的伤害减少X%
        Passive50, //魔法伤害的伤害减少X%
        Passive51, //大于X
        Passive52, //大于X
        Passive53, //大于X
        Passive54,
        Passive55, //单数：受到伤害减少X 魔法伤害
        Passive56, //获得伤害
        Passive57, //回合开始时手牌补至8
        Passive58, //"进入下一关时恢复手牌上限
        Passive59, //损失一点生命值
        Passive60, //生命回复X%
        Passive61, //生成的骰子点数x1.x倍
        Passive62, //每个骰子+X生命
        Passive63, //每个骰子+X物理伤害
        Passive64, //每个骰子+X魔法伤害
        Passive65, //每个骰子+X护甲
        Passive66, //每个骰子+X暴击
        Passive67, //小于X点时，攻击力保持X
        Passive68, //小于X点时，伤害护盾+X
        Passive69, //生命值为X点，攻击加X
        Passive70, //生命值为X点，生命回复加X
        Passive71, //血量发生改变时
        Passive72, //战斗胜利时（得1%经验或1%钱币）
        Passive73, //对撞后（下一回合作为对方生效）
        Passive74, //敌方胜利，伤害为X/10
        Passive75, //战利品
        Passive76, //消灭文字"端午"出现道具
        Passive77, //"收集X个物品（进度条展示）
        Passive78, //收集X死亡次数（无：回到，有：重头开始）
        Passive79, //每死亡X次，双倍掉落
        Passive80, //消灭符号骰子时
        Passive81, //参加Y场后掉落40枚金币
        Passive82, //"赢得每场（5）战斗时，即可获得小红（道具掉落增加（并非唯一）图标是4个阿狗"
        Passive83, //进度条，当赢
        Passive84, //游玩X次时，前往隐藏结局
        Passive85, //在X的关的事件按X会遇到隐藏事件
        Passive86, //X事件后无神明前往
        Passive87, //通关后开启，累计分数>3000，隐藏按钮"
        Passive88, //点击X次获得一个骰子"
        Passive89, //投掷骰子以后连续X次查看游戏模式描述"
        Passive90, //摧毁这局游戏后开启，"培养骰子后，可以享受其加成
        Passive91, //将骰子移除后，会消灭上完课骰子获得的加成
        Passive92, //"（移除培养骰子概率，选1个最小值）"当结算时，手牌数小于等于20"
        Passive93, //"小-X，每步最高点数到X时，升级"
        Passive94, //随机辅助技能可能会断供X回合"闭
        Passive95, //随机增加自己X的骰子和1个4的骰子"
        Passive96, //消灭Y时，+X点"
        Passive97, //"每次时，"
        Passive98, //生成摇完时，"你结算前生成的骰子会被变为X"
        Passive99, //每生成X次，改为（获得基础属性+1分数）
        Passive100, //去除X，改为屏蔽，"会扣除X分"
        Passive101, //"每次结算后，获得X回合和1次骰子攻击，会扣X分"
        Passive102, //回合开始时清空，并且摧毁结算Y元素增加
        Passive103, //生成1枚骰子时免费
        Passive104, //投掷1个骰子时消灭场上最小骰子
        Passive105, //消灭场上所有骰子时
        Passive106, //每消灭X个骰子时，恢复1点掷
        Passive107, //对于X个骰子，恢复1点掷骰
        Passive108, //每消灭X至最高骰子增及自己X点骰子的点数
        Passive109, //"摧毁之后会获得掷骰"
        Passive110, //"回合 X 次数掷入X"
        Passive111, //"变量 X 每下一次增加掷入X"量相当于玩器官，通过果实的方式来超越骰子X
        Passive112, //X值
        Passive113, //每达到加速7之后，技能发动 X 耗靛教
        Passive114, //造成攻击结算骰子增加X
        Passive115, //造成估算骰子增加X
    }
}
