namespace RensaNix.SyreTia.GameFramework.Christina
{
    /// <summary>
    /// Item ids of the standing buff props that map events look for in the pack and use up. They
    /// are the ids of the matching Map.SpecialProps entries (13 is also the item that
    /// MainEventUIManager requires for AvoidNegativeEvents), so the item data must carry them.
    /// </summary>
    public enum BuffStdDataDefine
    {
        RecoverHp = 12, //生命低于A时回复生命
        Avoid3NegativeEvents = 13, //避免负面事件
    }
}
