namespace RensaNix.SyreTia.GameFramework.Christina
{
    /// <summary>
    /// Challenge modes by the number stored in UnlockInfo.Cmode, the same numbers as Map.Mode and
    /// LoadSave.Mode.
    /// </summary>
    public enum ChallengeMode
    {
        Newbie = 0, //新手（简单）
    }
}
