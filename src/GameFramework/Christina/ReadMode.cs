namespace RensaNix.SyreTia.GameFramework.Christina
{
    /// <summary>
    /// Values of LoadSave.ReadMode() that the UI tests for. ReadMode() gives the mode as an int,
    /// so these are int constants rather than an enum.
    /// </summary>
    public static class ReadMode
    {
        /// <summary>
        /// 简单模式, mode 0 (Map.Mode.Simple, LoadSave.Mode.Normal).
        /// </summary>
        public const int Single = 0;
    }
}
