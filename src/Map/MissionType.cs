/*
 * Lists mission kinds; MissionEnd equals 7, the number of kinds before it.
 */
namespace RensaNix.SyreTia.Map
{
    public enum MissionType
    {
        KillMonsters,
        ThrowDice,
        DropEquips,
        UseProps,
        MeetEvt,
        GetProps,
        ConsumeProperty,
        MissionEnd
    }
}
