/*
 * Names when a round task counts: round end, damage taken, or tick.
 */
namespace RensaNix.SyreTia.Battle
{
    public enum RoundTaskExecuteTime
    {
        RoundEnd,           // 在回合结束后的经过次数生效
        TakeDamage,         // 在每次伤害结算后的经过次数生效
        Tick,               // 在经过时间生效
    }
}
