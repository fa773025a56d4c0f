namespace RensaNix.SyreTia.Map
{
    /// <summary>
    /// The values are implicit, running from 0 in declaration order.
    /// </summary>
    public enum CurseType
    {
        /// 饥饿兴奋（每步饥饿-2，移动步数+2）
        MonsterStimulant,
        /// 王侯将相不能投掷（若玩家点数投掷结果为1，则卡在原地）
        CantThrowDice,
        /// 没有打工的（打工的不能再获得金币）
        CantGetMoreCoin,
        /// 补衣服（该卡牌诅咒时不可使用道具）
        CantUseItem,
        /// 火锅店关门了（不可购物，比如跑商场卡，商站）
        CantOpenShop,
        /// 民政局盖章，证婚人（不可旋卡）
        CantBuildUp,
        /// 存你的我吃掉了（不可出售卡牌包包）
        CantSoldItem,
        /// 东西丢了（越过时不得不从背包中选择-个物品丢弃）
        CantDropItem,
        /// 光 恢复卡 减一定比例 将诅咒转移给玩家，可恢复的数值减为x％
        RecoverDiscount,
        ConsumeMoreStarveAfterGo, //离开后额外消耗饥饿
        ConsumeMoneyAfterGo,//离开后额外消耗钱币
        ConsumeHpWhenConsumeStarve, //消耗饥饿时消耗生命
        WillDrop,  //战斗结算后有概率掉落道具
        MoreNegativeEvt, //将诅咒转移给玩家，之后出现的负面事件为原先的倍数
        MoreExpensiveItem,//商店出现更贵的物品
        /// <summary>
        /// CurseTypeEnd is the count of real curse kinds, so it must stay last. Picking a curse
        /// from 0 up to CurseTypeEnd (exclusive) covers every curse.
        /// </summary>
        CurseTypeEnd,
    }
}
