namespace RensaNix.SyreTia.GameFramework.Christina
{
    /// <summary>
    /// The game's scenes. Scenes are loaded by the member's name (ToString), so each name must be
    /// exactly the scene's name. Start is the first scene the game loads.
    /// </summary>
    public enum SceneName
    {
        Start, //主菜单
    }
}
