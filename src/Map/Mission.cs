/*
 * Tracks one active mission from the Missions list and counts progress toward its award. Start
 * hooks player, equipment, pack, shop, event and item-display events, and each handler calls Plus
 * with a mission type, a parameter and a gain. The MissionSingle.Counter setter caps progress at
 * CanGetAwardNum and raises the static progress and award callbacks. GetAReward then hands the
 * gold and items to ShowItemUIManager. Save and Load move the selected mission and its counter in
 * and out of a MissionSave.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sirenix.OdinInspector;
using UnityEngine;
using RensaNix.SyreTia.Data;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.GameFramework.Christina;
using RensaNix.SyreTia.Utility;

namespace RensaNix.SyreTia.Map
{
    public class Mission : MonoBehaviour
    {

        public event Action<string> OnInit;

        int _currentMissionId;
        /// <summary>
        /// Reads Missions at _currentMissionId, so it follows whichever entry Load last selected.
        /// </summary>
        [SerializeField] public MissionSingle CurrentMission => Missions[_currentMissionId];
        [TableList][SerializeField] public List<MissionSingle> Missions = new List<MissionSingle>();

        private void Start()
        {
            var player = GameDef.Get.Player;
            // The movement value is the parameter, so ThrowDice only counts values listed in
            // Params.
            player.OnStartMoveAction += (x) => Plus(MissionType.ThrowDice, x, 1);
            var equipM = GameManagerEntry.GetManager<EquipBarUIManager>();
            // -1 is the wildcard, so any equipment drop counts.
            equipM.DragItems.ForEach((x) => x.OnEquipDropAction += () => Plus(MissionType.DropEquips, -1, 1));
            var packM = GameManagerEntry.GetManager<PackListUIManager>();
            packM.SimpleDrags.ForEach(x => x.OnUseProp += (y) => Plus(MissionType.UseProps, y, 1));
            var chris = GameManagerEntry.GetManager<ChristinaManager>();
            chris.OnUseAvoidBattle += (x) => Plus(MissionType.UseProps, x, 1);
            var eventM = GameManagerEntry.GetManager<EventManager>();
            eventM.OnUseLowerThanARecoverHp += (x) => Plus(MissionType.UseProps, x, 1);
            eventM.OnUseAvoidNegativeEvents += (x) => Plus(MissionType.UseProps, x, 1);


            var shopM = GameManagerEntry.GetManager<ShopUIManager>();
            // MeetEvt parameters: 0 is the shop, 1 a negative event, 2 a golden treasure.
            shopM.OnShopOpen += () => Plus(MissionType.MeetEvt, 0, 1);
            eventM.OnEnterNegativeEvt += () => Plus(MissionType.MeetEvt, 1, 1);
            var showM = GameManagerEntry.GetManager<ShowItemUIManager>();
            showM.OnOpenGoldenTreasure += () => Plus(MissionType.MeetEvt, 2, 1);
            var dataM = GameManagerEntry.GetManager<DataManager>();
            // GetProps uses the obtained item's Type as the parameter.
            showM.DragItems.ForEach(x => x.OnFlyEnd += (y) => Plus(MissionType.GetProps, (int)dataM.GetItemData(y).Type, 1));
            showM.OnFlyEnd += (y) => Plus(MissionType.GetProps, (int)dataM.GetItemData(y).Type, 1);

            // Spending arrives as a negative change and is negated into a positive gain, so money
            // -5 counts 5. Increases turn non-positive and Plus drops them. Parameters 0, 1 and 2
            // mean starve, money and HP.
            player.OnStarveChange += (gain, totalValue) => Plus(MissionType.ConsumeProperty, 0, (int)-gain);
            player.OnMoneyChange += (gain, totalValue) => Plus(MissionType.ConsumeProperty, 1, -gain);
            player.OnHpChange += (gain) => Plus(MissionType.ConsumeProperty, 2, -gain);
        }

        public void SetCurrentMission(int id)
        {
            MissionSave save = new MissionSave();
            save.Id = id;
            save.Count = 0;
            Load(save);
        }

        /// <summary>
        /// Picks a random list index other than the current one, with a zero counter.
        /// </summary>
        MissionSave GetRandomMissionSave()
        {
            List<int> idlist = new List<int>();
            for (int i = 0; i < Missions.Count; i++)
            {
                if (i != _currentMissionId)
                {
                    idlist.Add(i);
                }
            }
            var n = idlist[ZzRandom.Range(0, idlist.Count)];
            MissionSave save = new MissionSave();
            save.Id = n;
            save.Count = 0;
            return save;
        }

        public void Init()
        {
            Load(GetRandomMissionSave());
        }

        /// <summary>
        /// 保存，存档的时候调用
        /// </summary>
        public MissionSave Save()
        {
            Debug.Log($"#Missions# CurrentMission.Id: {CurrentMission.Id} counter: {CurrentMission.Counter}");
            MissionSave mission = new MissionSave();
            // Save writes MissionSingle.Id while Load uses it as a list index, so a round trip
            // needs each entry's Id to equal its position in Missions.
            mission.Id = CurrentMission.Id;
            mission.Count = CurrentMission.Counter;
            return mission;
        }

        /// <summary>
        /// 载入，读档的时候调用
        /// </summary>
        public MissionSave Load(MissionSave save)
        {
            if (save == null)
            {
                save = GetRandomMissionSave();
            }
            _currentMissionId = save.Id;
            // OnInit gets the award text before the counter is restored. The Counter assignment
            // then raises OnPlus, and also the award callback if the saved count already reaches
            // CanGetAwardNum.
            OnInit?.Invoke(CurrentMission.ToAwardString());
            CurrentMission.Counter = save.Count;
            Debug.Log($"#Missions# _currentMissionId: {_currentMissionId} counter: {CurrentMission.Counter}");


            return save;
        }

        /// <summary>
        /// A param of -1 counts for any mission, while any other param must appear in Params.
        /// Another mission type, a gain of zero or less, or an unlisted param changes nothing.
        /// </summary>
        public void Plus(MissionType missionType = MissionType.KillMonsters, int param = -1, int gain = 1)
        {
            if (missionType != CurrentMission.Type)
            {
                return;
            }
            if (gain <= 0)
            {
                return;
            }
            if (param != -1 && CurrentMission.Params.Contains(param))
            {
                CurrentMission.Counter += gain;
                return;
            }

            if (param == -1)
            {
                CurrentMission.Counter += gain;
                return;
            }
        }
    }

    [Serializable]
    public class MissionSave
    {
        public int Id;
        public int Count;
    }

    [Serializable]
    public class MissionSingle
    {

        public int Id;
        int _counter;
        public int Counter
        {
            get
            {
                return _counter;
            }
            // Every set at or above CanGetAwardNum clamps the count and raises CanGetAwardAction
            // again with GetAReward. With 3 needed, going from 2 to 4 stores 3 and offers the
            // award. OnPlus then gets the refreshed ToString text.
            set
            {
                _counter = value;
                Debug.Log($"#Missions# _counter: {_counter}");
                if (_counter >= CanGetAwardNum)
                {
                    _counter = CanGetAwardNum;
                    CanGetAwardAction?.Invoke(GetAReward);
                }
                OnPlus?.Invoke(ToString());
            }
        }
        public MissionType Type;
        public int[] Params;
        public int[] Awards;
        public int CanGetAwardNum = 3;


        [NonSerialized] public static Action<Action> CanGetAwardAction;
        public static Action AfterGetAwardAction;
        public static Action<string> OnPlus;

        /// <summary>
        /// Awards holds gold in element 0 and item ids after it. Both go to ShowItemUIManager, and
        /// its window is opened with AfterGetAwardAction.
        /// </summary>
        void GetAReward()
        {
            var showM = GameManagerEntry.GetManager<ShowItemUIManager>();
            int m = Awards[0];
            var n = Awards.Skip(1).ToArray();
            Debug.Log($"#Mission# money: {m}");
            showM.SetCurrentItems(n, m);
            showM.SetWindowActive(AfterGetAwardAction);

        }

        /// <summary>
        /// Gold is listed only when above 0, and item entries of -1 are skipped. Every part ends
        /// with a space.
        /// </summary>
        public string ToAwardString()
        {
            int gold = Awards[0];
            var items = Awards.Skip(1).ToArray();
            var data = GameManagerEntry.GetManager<DataManager>();
            var s = I2.Loc.ScriptLocalization.Map_Mission_UI.Award;
            if (gold > 0)
            {
                s = $"{s}{gold}{I2.Loc.ScriptLocalization.Data_ItemName.Item_Name_999} ";
            }
            if (items.Length > 0)
            {
                for (int i = 0; i < items.Length; i++)
                {
                    if (items[i] != -1)
                    {
                        s = $"{s}{data.GetItemData(items[i]).Name} ";
                    }
                }
            }


            return s;
        }

        public override string ToString()
        {
            var data = GameManagerEntry.GetManager<DataManager>();
            // Text is chosen by Id, not Type. Ids 3 to 6 share the use-item text naming
            // Params[0]'s item, id 1 also shows Params[0], and unknown ids give an empty string.
            switch (Id)
            {
                case 0: return string.Format(I2.Loc.ScriptLocalization.Map_Mission.KillMonster, Counter, CanGetAwardNum);
                case 1: return string.Format(I2.Loc.ScriptLocalization.Map_Mission.ThrowDice, Counter, CanGetAwardNum, Params[0]);
                case 2: return string.Format(I2.Loc.ScriptLocalization.Map_Mission.DropEquip, Counter, CanGetAwardNum);
                case 3: case 4: case 5: case 6: return string.Format(I2.Loc.ScriptLocalization.Map_Mission.UseItem, Counter, CanGetAwardNum, data.GetItemData(Params[0]).Name);
                case 7: return string.Format(I2.Loc.ScriptLocalization.Map_Mission.EnterShop, Counter, CanGetAwardNum);
                case 8: return string.Format(I2.Loc.ScriptLocalization.Map_Mission.MeetNegativeEvt, Counter, CanGetAwardNum);
                case 9: return string.Format(I2.Loc.ScriptLocalization.Map_Mission.OpenGoldenTreasure, Counter, CanGetAwardNum);
                case 10: return string.Format(I2.Loc.ScriptLocalization.Map_Mission.GetSpecialProps, Counter, CanGetAwardNum);
                case 11: return string.Format(I2.Loc.ScriptLocalization.Map_Mission.ConsumeStarve, Counter, CanGetAwardNum);
                case 12: return string.Format(I2.Loc.ScriptLocalization.Map_Mission.ConsumeCoin, Counter, CanGetAwardNum);
                case 13: return string.Format(I2.Loc.ScriptLocalization.Map_Mission.ConsumeHp, Counter, CanGetAwardNum);
                default: return string.Empty;
            }
        }
    }
}
