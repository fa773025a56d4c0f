using System;
using RensaNix.SyreTia.Ability.Effects;

namespace RensaNix.SyreTia.Data.Base
{
    /// <summary>
    /// How an ability shows its effect: the play mode, the roles or spots the effect moves between,
    /// the pool names of the effects and the waits between them. BaseAbility reads the arrays by
    /// fixed index, so each mode needs its entries filled (for example Projectile takes two
    /// targets, three effect names and three delays).
    /// </summary>
    [Serializable]
    public class AbilityEffectData
    {
        /// <summary>
        /// 播放方式. None plays nothing.
        /// </summary>
        public EffectMode Mode;

        /// <summary>
        /// 起点与终点. Slot 0 is where the effect starts and slot 1 where it lands.
        /// </summary>
        public EffectTarget[] EffectTargets;

        /// <summary>
        /// 特效名. Pool item names, in the order the mode plays them.
        /// </summary>
        public string[] EffectNames;

        /// <summary>
        /// 延迟. Seconds to wait after each step of the mode.
        /// </summary>
        public float[] Delays;
    }
}
