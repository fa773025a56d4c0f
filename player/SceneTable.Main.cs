// The "Main" scene's contents (see SceneTable.cs).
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
        /// <summary>A run on the board: GameDef with the player, the procedure's state machine, the board's managers,
        /// the map's UI managers, the in-run option menu, and the pool roots that the code finds by name.</summary>
        private static void BuildMain()
        {
            Camera("Main Camera");
            EventSystem();
            Engine.Build("GameDef", typeof(GameDef), typeof(Mission), typeof(Curse));
            Engine.Build("GameDef/Player", typeof(RensaNix.SyreTia.Map.Player), typeof(PlayerUI)).tag = "Player";
            Engine.Build("GameDef/Player/MovingCamera", typeof(MovingCamera));
            Add<FSMOwner>("MainProcedureManager").graph = Resources.Load<FSM>("Procedure/Main");
            Engine.Build("MainProcedureManager", typeof(MainProcedureManager));
            Engine.Build("DataManager", typeof(DataManager));
            Engine.Build("ChristinaManager", typeof(ChristinaManager));
            Engine.Build("AudioManager", typeof(AudioManager));
            Engine.Build("BoardManager", typeof(BoardManager));
            Engine.Build("EventManager", typeof(EventManager));
            Engine.Build("ControlDayTime", typeof(ControlDayTime));
            Engine.Build("ControlUI3DCamera", typeof(ControlUI3DCamera));
            Engine.Build("SteamUtils", typeof(SteamUtils));

            Engine.Build("UI/MovingUI", typeof(MovingUIManager));
            Engine.Build("UI/ShopUI", typeof(ShopUIManager));
            Engine.Build("UI/BuildUpUI", typeof(BuildUpUIManager));
            Engine.Build("UI/MainEventUI", typeof(MainEventUIManager));
            Engine.Build("UI/ShowItemUI", typeof(ShowItemUIManager));
            Engine.Build("UI/PackListUI", typeof(PackListUIManager));
            Engine.Build("UI/EquipBarUI", typeof(EquipBarUIManager));
            Engine.Build("UI/ItemTipUI", typeof(ItemTipUIManager));
            Engine.Build("UI/SelectPanel", typeof(SelectUIManager));
            Engine.Build("UI/DialogUI", typeof(DialogUIManager));
            Engine.Build("UI/LearnUI", typeof(LearnUIManager));
            Engine.Build("UI/LoadingUI", typeof(LoadingUIManager));
            Engine.Build("UI/FadeInOutUI", typeof(FadeInOutUIManager));
            Engine.Build("UI/DeadInfoUI", typeof(DeadInfoUIManager));
            Engine.Build("UI/FaithUI", typeof(FaithUIManager));
            Engine.Build("UI/PassInfoUI", typeof(PassInfoUIManager));
            Engine.Build("UI/RewardMapUI", typeof(RewardMapUIManager), typeof(UIRewardPage));
            Engine.Build("UI/CurseSelectUI", typeof(CurseSelectUI));
            Engine.Build("UI/TabUI", typeof(TabUIManager));
            Engine.Build("UI/TabUI/TabPanel/RoleInfoUI", typeof(RoleInfoUIManager));
            Engine.Build("UI/TabUI/TabPanel/StoryCollect", typeof(StoryCollectUIManager));
            Engine.Build("UI/TabUI/TabPanel/AchieveCollect", typeof(AchieveCollectUIManager));

            Engine.Build("OptionMenu", typeof(OptionMenuManager));
            var optionForms = new List<OptionMenuUIForm> {Add<UIFormOptionMenu>("OptionMenu/Canvas/OptionMenu"), Add<UIFormOptionSettings>("OptionMenu/Canvas/Settings")};
            Engine.SetField(Add<OptionMenuUIFormManager>("OptionMenu/Canvas"), "_uiForms", optionForms);

            foreach (string pool in new[] {"FlySpritePool", "SimpleImagePool", "GameObjectPool", "LandMarkPool", "PutsPool", "SelectUIPool", "SelectUIPoolYes", "ShowItemTipPool", "UI/FadeInOutTipsPool"})
            {
                Engine.Build(pool, typeof(SimpleObjectPool));
            }
            Engine.Build("ContinueEventImage");
        }
    }
}
