/*
 * Holds battle event names as compile-time string constants, each value spelled exactly like its
 * field name.
 */
namespace RensaNix.SyreTia.Battle.Events
{
    public static class BattleEvents
    {
        public const string DiceDestroy = "DiceDestroy";

        //出牌，觉醒，技能卡出牌。发送 Dice
        public const string PlayCard = "PlayCard";

        public const string BuffTrigger = "BuffTrigger";

        public const string UpdateBattleRound = "UpdateBattleRound";
    }
}
