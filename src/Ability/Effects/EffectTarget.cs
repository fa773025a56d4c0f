namespace RensaNix.SyreTia.Ability.Effects
{
    /// <summary>
    /// Caster and Owner are separate because the role casting an effect need not be the one holding
    /// the dice.
    /// </summary>
    public enum EffectTarget
    {
        Caster,   //释放该特效的角色
        Owner,  //拿着此骰子的角色
        Enemy,  //非拿着此骰子的角色
        DynamicTarget, //动态目标（火球）
        OwnerTotalPoint, //自己的总点数,如果是骰子->手牌骰子
        EnemyTotalPoint, //对方的总点数
        OwnerArmor, //自己护盾
        EnemyArmor, //敌方护盾

        OwnerHandBar, // 自己手牌（某些技能需要）
        EnemyHandBar, // 对方手牌

        /// <summary>
        /// Center takes 10 by counting on from EnemyHandBar. The deck targets follow as 11 and 12.
        /// </summary>
        Center,

        OwnerDeck, // 自己牌库
        EnemyDeck  // 对方牌库
    }
}
