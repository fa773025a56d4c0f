namespace RensaNix.SyreTia.Ability.Condition
{
    /// <summary>
    /// The first five entries are implicit (0 to 4). The rest are spaced into hundreds, so new
    /// trigger groups can be placed without colliding.
    /// </summary>
    public enum Vocabulary
    {
        TurnEnd,        // 回合结束
        BeforeCompare,  // 比较前
        AfterCompare,   // 比较后
        AttackEnd,      // 攻击结束
        AfterToss, // 投掷骰子后
        SettleWin=100, //结算胜利
        SettleFail=101, //结算失败
        BeDestroyed=102, //消亡时
        Armor=202, //护甲增加
        Freeze = 300, //冻结

        /// <summary>
        /// 1000 marks the absence of a trigger and stays above every real value.
        /// </summary>
        None =1000 //无
    }
}
