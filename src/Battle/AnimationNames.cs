/*
 * Groups the animation state names played on passive ability icons, such as Shake, which
 * BattleTimelineManager.PlayShake uses.
 */
namespace RensaNix.SyreTia.Battle
{
    public static class AnimationNames
    {
        public static class UIPassiveAbility
        {
            public static string Cast = "Cast";
            public static string Shake = "Shake";
            public static string Persist = "Persist";
            public static string Idle = "Idle";
        }
    }
}
