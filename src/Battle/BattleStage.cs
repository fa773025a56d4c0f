namespace RensaNix.SyreTia.Battle
{
    /// <summary>
    /// The entries are declared in the order a round plays through its stages. Their implicit
    /// values (0 to 7) follow that order.
    /// </summary>
    public enum BattleStage
    {
        MonsterTurn,        //怪物生成骰子
        TakeAction,            //当前角色操作阶段：投掷牌库中随机的骰子
        TurnEnd,            //回合结束阶段
        BeforeComparePoint, //比较点数前，主要触发：对自己比较点数前 和给对手比较点数前
        ComparePoint,       //比较点数，主要触发：比较点数前，可以改变取点方式，如取最大值
        AfterComparePoint,  //比较点数后，主要触发：比较前后点数，单纯比较点数
        Duel,               //最终比较，主要触发：比较真伤前后（最终结算）
        AfterDuel,          //最终比较后，主要触发：比较完毕后真伤
    }

}
