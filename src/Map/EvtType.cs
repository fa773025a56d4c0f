/*
 * Lists map event kinds; EvtEnd is 3, the count of kinds before it.
 */
namespace RensaNix.SyreTia.Map
{
    public enum EvtType
    {
        EnterShop,
        NegativeEvt,
        OpenGlodenTreasure,
        EvtEnd
    }
}
