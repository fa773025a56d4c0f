// The "Battle" scene's contents (see SceneTable.cs).
using System.Collections.Generic;
using TMPro;
using DigitalRubyShared;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Audio;
using RensaNix.SyreTia.Data;
using RensaNix.SyreTia.GameFramework.Res;
using NodeCanvas.BehaviourTrees;
using NodeCanvas.StateMachines;
using RensaNix.SyreTia.Battle;
using RensaNix.SyreTia.GameFramework.Christina;
using RensaNix.SyreTia.MainMenu;
using RensaNix.SyreTia.Map;
using RensaNix.SyreTia.Map.Battle.Achievement;
using RensaNix.SyreTia.Map.Battle.Buff;
using RensaNix.SyreTia.Map.Battle.Gift;
using RensaNix.SyreTia.Map.Battle.Item;
using RensaNix.SyreTia.Map.GameFramework.Pool;
using RensaNix.SyreTia.OptionMenu;
using RensaNix.SyreTia.OptionMenu.UI;
using RensaNix.SyreTia.Procedure.Main;
using RensaNix.SyreTia.Role;
using RensaNix.SyreTia.UI;
using Stubs;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Player
{
    public static partial class SceneTable
    {
        /// <summary>Battles, loaded on top of Main: the battle manager with its two roles and its form, and the
        /// managers that battles use.</summary>
        private static void BuildBattle()
        {
            var battle = Add<BattleManager>("BattleManager");
            Engine.SetField(battle, "_playerEntity", Add<PlayerEntity>("BattleRoot/PlayerEntity"));
            Engine.Build("BattleRoot/PlayerEntity", typeof(BattlePlayerController));
            Engine.SetField(battle, "_enemyEntity", Add<EnemyEntity>("BattleRoot/EnemyEntity"));
            Engine.Build("BattleRoot/EnemyEntity", typeof(BehaviourTreeOwner));
            Engine.SetField(battle, "_uiFormBattle", Add<UIFormBattle>("BattleCanvas/UIFormBattle"));
            Engine.SetField(battle, "_battleRoot", Engine.Find("BattleRoot"));
            Engine.Build("BattleConfig", typeof(BattleConfig));
            Engine.Build("BattleTimelineManager", typeof(BattleTimelineManager));
            Engine.Build("CoroutineTaskManager", typeof(CoroutineTaskManager));
            Engine.Build("BattleAchievementManager", typeof(BattleAchievementManager));
            Engine.Build("BuffManager", typeof(BuffManager));
            Engine.Build("GiftManager", typeof(GiftManager));
            Engine.Build("BattlePropsManager", typeof(BattlePropsManager));
            Engine.Build("RewardManager", typeof(RewardManager));
            Engine.Build("PoolManager", typeof(PoolManager));
            Engine.Build("ResourcesManager", typeof(ResourcesManager));
        }
    }
}
