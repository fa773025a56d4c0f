namespace RensaNix.SyreTia.Map
{
    /// <summary>
    /// Endless is pinned to 5, leaving 2 to 4 free. Simple and Hard are 0 and 1.
    /// </summary>
    public enum Mode
    {
        Simple, //简单
        Hard,  //困难
        Endless = 5, //无尽
        /// <summary>
        /// Normal and empty are other names for Simple (0), the mode that LoadSave.Mode calls
        /// Normal and that a fresh UnlockInfo holds: the mode without curses or enemy fury.
        /// </summary>
        Normal = Simple, //普通
        empty = Simple, //无挑战
    }
}
