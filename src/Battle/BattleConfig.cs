/*
 * Battle tuning values: compile-time constants for hand and site dice limits, selection counts,
 * segment thresholds, crit multiplier and ability activation caps. There are also a few instance
 * fields that can be set per object in the inspector.
 */
using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine;
using RensaNix.SyreTia.GameFramework.Base;

namespace RensaNix.SyreTia.Battle
{
    public class BattleConfig : GameManagerComponent
    {
        public const int MaxHandDiceAmount = 6;
        public const int MaxSiteDiceAmount = 6;
        public const int MinDiceSelectedAmount = 0;
        public const int DiceAmountReplenishEachRound = 1;
        public const int AISelectedDiceAmount = 2;
        public const float ReduceStarveWhenRunAway = -2;

        public const float DiceLowSegmentThreshold = 0.33f;
        public const float DiceMidSegmentThreshold = 0.66f;

        public const float CritMultiple = 1.5f;
        public const int MaxActivatePassiveAbility = 3;
        public const int MaxActivateActiveAbility = 1;

        public const float WearyDamage = -0.05f;
        /// <summary>
        /// Unlike the constants above, this is an instance field, so each BattleConfig object can
        /// carry its own value.
        /// </summary>
        public float DefenseDamageTakenReduce=-0.25f;
        
        [BoxGroup("牌粒子的颜色")]
        public List<Color> CardParticleColors;
        public int FuryRound;
    }
}
