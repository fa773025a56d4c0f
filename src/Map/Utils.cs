/*
 * Static helpers for the map layer: shared constants and lookup tables, localized event
 * descriptions, rich-text formatting of event values, and weighted random selection. ToDesc maps a
 * RoleEventEnum to its localized description. FormatEvent and FormatEventInDesc call it to build a
 * colored "sign, number, description" string, but swap in a whole localized template or null for
 * certain event types. The two weighted pickers use the same cumulative walk over a weight list
 * and differ only in their random source. ListVector and MainNameIdToRange are static and not
 * readonly, so every caller reads the same instances and any change to them is seen everywhere.
 */
using I2.Loc;
using System.Collections.Generic;
using UnityEngine;
using RensaNix.SyreTia.Data;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.Utility;

namespace RensaNix.SyreTia.Map
{
    public static class Utils
    {
        /// <summary>
        /// Sentinel for the formatters: when the raw value passed to FormatEvent or
        /// FormatEventInDesc equals it exactly, only the description is shown, in color1, with no
        /// number.
        /// </summary>
        public static readonly int SplitNum = 53593;
        //开始一场到进度条加载出来场景大概150帧
        public static readonly int RandBattleStart = 150;
        public static readonly int ShopBranch = 2060;
        public static readonly int CoinNum = 999;
        //池子容量
        public static readonly int PoolNum = 4;
        public static readonly int CurseNum = 100;

        //确认最终BOSS被击败事件
        public static readonly int ConfirmBeatBossEvt = 8;
        /**获取3*3的方格**/
        public static Vector3[] ListVector = new Vector3[9]
        {
            new Vector3(0f, 0f, 0f), new Vector3(0f, -1f, 0f), new Vector3(0f, 1f, 0f),
            new Vector3(-1f, -1f, 0f), new Vector3(-1f, 0f,0f), new Vector3(-1f, 1f, 0f),
            new Vector3(1f, -1f, 0f), new Vector3(1f, 0f,0f), new Vector3(1f, 1f, 0f),
        };

        /// <summary>
        /// 地图主导ID对应的数据范围
        /// 注意：右边界是不包含的（[left, right)）
        /// </summary>
        public static Dictionary<int, int[]> MainNameIdToRange = new Dictionary<int, int[]>()
        {
            {0, new int[]{1000, 1100}/**紫樱树林 **/},
            {1, new int[]{1100, 1200}/**森林遗迹 **/},
            {2, new int[]{1200, 1300}/**幽灵矿洞 **/},
            {3, new int[]{1300, 1400}/**炼狱火山 **/},
            {4, new int[]{1400, 1500}/**翩蝶冰川 **/},
            {5, new int[]{1500, 1600}/**森山书院 **/},
            {6, new int[]{1600, 1700}/**露树精灵隧道 **/},
            {7, new int[]{1700, 1800}},
            {8, new int[]{1800, 1900}},
            {9, new int[]{1900, 2000}},
            {10, new int[]{2000, 2100}/**测试 **/},
            {11, new int[]{2100, 2200}/**测试 **/},
            {12, new int[]{5000, 5100}/**测试 **/},
            {13, new int[]{5100, 5200}/**测试 **/},
            {14, new int[]{5200, 5300}/**测试 **/},
            {15, new int[]{5300, 5400}/**测试 **/},
        };
        /// <summary>
        /// 获取主导编号的数据区间
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static int[] ToRange(int id)
        {
            // A missing id is only logged here and does not return early, so the dictionary
            // indexer below then throws KeyNotFoundException rather than returning null.
            if (!MainNameIdToRange.ContainsKey(id))
            {
                Debug.LogError("not contain this id: " + id);
                
            }
            // Returns the array stored in the table, not a copy, so writing into the result
            // changes the range for every later caller. For example, ToRange(2) gives {1200,
            // 1300}, which covers ids 1200 to 1299.
            return MainNameIdToRange[id];
        }
        
        
        /// <summary>
        /// Maps an event type to its localized description. Percent variants share their flat
        /// counterpart's text, for example HpPercent uses Event_Hp and AttackPercent uses
        /// Event_AttackOnce, so any percent sign has to come from the formatters.
        /// </summary>
        public static string ToDesc(RoleEventEnum evt)
        {
            switch (evt)
            {
                case RoleEventEnum.Gain: return ScriptLocalization.Data_MapInScript_EventDescript.Event_Gain;
                case RoleEventEnum.MainEvent: return ScriptLocalization.Data_MapInScript_EventDescript.Event_MainEvent;
                case RoleEventEnum.StartABattle: return ScriptLocalization.Data_MapInScript_EventDescript.Event_StartABattle;
                case RoleEventEnum.SetATreasure: return ScriptLocalization.Data_MapInScript_EventDescript.Event_SetATreasure;
                case RoleEventEnum.ControlDice: return ScriptLocalization.Data_MapInScript_EventDescript.Event_ControlDice;
                case RoleEventEnum.AvoidBattle: return ScriptLocalization.Data_MapInScript_EventDescript.Event_AvoidBattle;
                case RoleEventEnum.StartCook: return ScriptLocalization.Data_MapInScript_EventDescript.Event_StartCook;
                
                case RoleEventEnum.Hp: return ScriptLocalization.Data_MapInScript_EventDescript.Event_Hp;
                // HpPercent and MaxHpPercent reuse the plain Hp and HpMax texts; FormatEventInDesc
                // adds the "%" through its format string.
                case RoleEventEnum.HpPercent: return ScriptLocalization.Data_MapInScript_EventDescript.Event_Hp;
                case RoleEventEnum.MaxHp: return ScriptLocalization.Data_MapInScript_EventDescript.Event_HpMax;
                case RoleEventEnum.MaxHpPercent: return ScriptLocalization.Data_MapInScript_EventDescript.Event_HpMax;
                case RoleEventEnum.Starve: return ScriptLocalization.Data_MapInScript_EventDescript.Event_Starve;
                case RoleEventEnum.Money: return ScriptLocalization.Data_MapInScript_EventDescript.Event_Money;
                case RoleEventEnum.Armor: return ScriptLocalization.Data_MapInScript_EventDescript.Event_Armor;
                case RoleEventEnum.AttackOnce: return ScriptLocalization.Data_MapInScript_EventDescript.Event_AttackOnce;
                case RoleEventEnum.CritOnce: return ScriptLocalization.Data_MapInScript_EventDescript.Event_CritOnce;

                case RoleEventEnum.ArmorPercent: return ScriptLocalization.Data_MapInScript_EventDescript.Event_Armor;
                case RoleEventEnum.AttackPercent: return ScriptLocalization.Data_MapInScript_EventDescript.Event_AttackOnce;


                case RoleEventEnum.ArmorToItem:
                    return ScriptLocalization.Data_MapInScript_EventDescript.Event_ArmorToItem;
                case RoleEventEnum.ItemToItemOrEquip:
                    return ScriptLocalization.Data_MapInScript_EventDescript.Event_ItemToItemOrEquip;
                case RoleEventEnum.ItemToCoin:
                    return ScriptLocalization.Data_MapInScript_EventDescript.Event_ItemToCoins;
                case RoleEventEnum.ItemToHp:
                    return ScriptLocalization.Data_MapInScript_EventDescript.Event_ItemToHp;


                case RoleEventEnum.StarveToItemOrEquip:
                    return ScriptLocalization.Data_MapInScript_EventDescript.Event_StarveToItemOrEquip;
                case RoleEventEnum.StarveToItemOrEquipOrMonster:
                    return ScriptLocalization.Data_MapInScript_EventDescript.Event_StarveToItemOrEquipOrMonster;
                case RoleEventEnum.StarveToMonsterOrNoEvent:
                    return ScriptLocalization.Data_MapInScript_EventDescript.Event_StarveToMonsterOrNoEvent;
                case RoleEventEnum.StarveToMonsters:
                    return ScriptLocalization.Data_MapInScript_EventDescript.Event_StarveToMonsters;
                case RoleEventEnum.StarveProb:
                    return ScriptLocalization.Data_MapInScript_EventDescript.Event_StarveProb;
                case RoleEventEnum.StarveToHp:
                    return ScriptLocalization.Data_MapInScript_EventDescript.Event_StarveToHp;
                case RoleEventEnum.StarveToAttackR:
                    return ScriptLocalization.Data_MapInScript_EventDescript.Event_StarveToAttackR;
                case RoleEventEnum.StarveToCritR:
                    return ScriptLocalization.Data_MapInScript_EventDescript.Event_StarveToCritR;
                case RoleEventEnum.StarveToItem:
                    return ScriptLocalization.Data_MapInScript_EventDescript.Event_StarveToItem;
                case RoleEventEnum.StarveToChoose:
                    return ScriptLocalization.Data_MapInScript_EventDescript.Event_StarveToChoose;
                case RoleEventEnum.StarveToArmor:
                    return ScriptLocalization.Data_MapInScript_EventDescript.Event_StarveToArmor;
                case RoleEventEnum.StarveToCoin:
                    return ScriptLocalization.Data_MapInScript_EventDescript.Event_StarveToCoin;


                case RoleEventEnum.HpToChoose:
                    return ScriptLocalization.Data_MapInScript_EventDescript.Event_HpToChoose;
                case RoleEventEnum.HpProb:
                    return ScriptLocalization.Data_MapInScript_EventDescript.Event_HpProb;
                case RoleEventEnum.HpToStarve:
                    return ScriptLocalization.Data_MapInScript_EventDescript.Event_HpToStarve;
                case RoleEventEnum.HpToArmor:
                    return ScriptLocalization.Data_MapInScript_EventDescript.Event_HpToArmor;
                case RoleEventEnum.HpToCritR:
                    return ScriptLocalization.Data_MapInScript_EventDescript.Event_HpToCritR;
                case RoleEventEnum.HpToAttackR:
                    return ScriptLocalization.Data_MapInScript_EventDescript.Event_HpToAttackR;
                case RoleEventEnum.HpToCoin:
                    return ScriptLocalization.Data_MapInScript_EventDescript.Event_HpToCoin;
                case RoleEventEnum.HpToItem:
                    return ScriptLocalization.Data_MapInScript_EventDescript.Event_HpToItem;

                case RoleEventEnum.CoinToChoose:
                    return ScriptLocalization.Data_MapInScript_EventDescript.Event_CoinToChoose;
                case RoleEventEnum.CoinToItemOrEquip:
                    return ScriptLocalization.Data_MapInScript_EventDescript.Event_CoinToItemOrEquip;
                case RoleEventEnum.CoinToHp:
                    return ScriptLocalization.Data_MapInScript_EventDescript.Event_CoinToHp;
                case RoleEventEnum.CoinToStarve:
                    return ScriptLocalization.Data_MapInScript_EventDescript.Event_CoinToStarve;
                case RoleEventEnum.CoinToCyanCard:
                    return ScriptLocalization.Data_MapInScript_EventDescript.Event_CoinToCyanCard;
                case RoleEventEnum.CoinToPurpleCard:
                    return ScriptLocalization.Data_MapInScript_EventDescript.Event_CoinToPurpleCard;
                case RoleEventEnum.CoinToRedCard:
                    return ScriptLocalization.Data_MapInScript_EventDescript.Event_CoinToRedCard;
                    
                case RoleEventEnum.GetItemOrEquip:
                    return ScriptLocalization.Data_MapInScript_EventDescript.Event_GetItemOrEquip;
                case RoleEventEnum.GetCyanCard:
                    return ScriptLocalization.Data_MapInScript_EventDescript.Event_GetCyanCard;
                case RoleEventEnum.GetPurpleCard:
                    return ScriptLocalization.Data_MapInScript_EventDescript.Event_GetPurpleCard;
                case RoleEventEnum.GetRedCard:
                    return ScriptLocalization.Data_MapInScript_EventDescript.Event_GetRedCard;
                case RoleEventEnum.GetEachCard:
                    return ScriptLocalization.Data_MapInScript_EventDescript.Event_GetEachCard;

                case RoleEventEnum.LoseAnItem:
                    return ScriptLocalization.Data_MapInScript_EventDescript.Event_LoseAnItem;
                case RoleEventEnum.DropAnItemOrEat:
                    // DropAnItemOrEat and DropAnReward reuse the LoseAnItem text here. The
                    // formatters replace this for both.
                    return ScriptLocalization.Data_MapInScript_EventDescript.Event_LoseAnItem;
                case RoleEventEnum.DropAnReward:
                    return ScriptLocalization.Data_MapInScript_EventDescript.Event_LoseAnItem;

                case RoleEventEnum.LowerThanARecoverHp:
                    return ScriptLocalization.Data_MapInScript_EventDescript.Event_LowerThanARecoverHp;
                case RoleEventEnum.AvoidNegativeEvents:
                    return ScriptLocalization.Data_MapInScript_EventDescript.Event_AvoidNegativeEvents;
                case RoleEventEnum.SpecialForRandomEvt:
                    // An empty description, so a formatter that shows this event prints only the
                    // value or a bare colored span.
                    return string.Empty;
                case RoleEventEnum.StartElitesBattle:
                    // Elite battles show the same text as a normal battle.
                    return ScriptLocalization.Data_MapInScript_EventDescript.Event_StartABattle;
                case RoleEventEnum.EventNowEnd:
                    return ScriptLocalization.Data_MapInScript_EventDescript.Event_EventNowEnd;
                case RoleEventEnum.Attack:
                    return ScriptLocalization.Data_MapInScript_EventDescript.Event_Attack;
                case RoleEventEnum.Crit:
                    return ScriptLocalization.Data_MapInScript_EventDescript.Event_Crit;
                case RoleEventEnum.ArmorContinue:
                    return ScriptLocalization.Data_MapInScript_EventDescript.Event_ArmorContinue;
                // Every enum value not listed above, such as EventEnd or RandomEvent, also yields
                // an empty string.
                default: return string.Empty;
            }
        }
        /// <summary>
        /// Formats a signed integer with an explicit plus sign for zero and positive values.
        /// </summary>
        public static string FormatPOrN(int value)
        {
            // Negative numbers keep their own minus sign. For example, 5 gives "+5", 0 gives "+0"
            // and -3 gives "-3".
            return value < 0 ? value.ToString() : "+" + value.ToString();
        }

        /// <summary>
        /// Builds the rich-text description of one event value, scaling percent-type events into
        /// whole percents with a "%" sign. When show is false, the number is dropped and only the
        /// description is kept. nothing short-circuits to a fixed text. Some events return a full
        /// template or null in place of the colored span.
        /// </summary>
        public static string FormatEventInDesc(float value, RoleEventEnum evt, string color0, string color1, bool show, bool nothing)
        {
            string valueStr = string.Empty;
            // Index 2 of the format string is the absolute value, so the default "{2:0}" prints it
            // with no decimals.
            string valueStrFormat = "{2:0}";
            // The cast truncates toward zero before it is stored as a float. For example, 3.7
            // becomes 3 and -2.5 becomes -2, which later prints as "-2".
            float valueReal = (int)value;
            // Checked before any formatting, so nothing overrides every event type. It returns the
            // same text the DropAnReward and DropAnItemOrEat branches use for their empty cases.
            if (nothing) return ScriptLocalization.Data_MapInScript_EventDescript.Event_StarveToItemOrEquip;
            //暴击相关换算成百分数
            if (evt == RoleEventEnum.CritOnce || evt == RoleEventEnum.Crit ||
                evt == RoleEventEnum.HpToCritR || evt == RoleEventEnum.StarveToCritR)
            {
                valueStrFormat = "{2:N1}%";
                // Crit values are fractions. For example, 0.05 times 100 is 5, and with N1 it
                // shows as "+5.0%".
                valueReal = value * 100;
            }
            //有些是整数%
            if (evt == RoleEventEnum.MaxHpPercent || evt == RoleEventEnum.HpPercent ||
                evt == RoleEventEnum.ArmorPercent || evt == RoleEventEnum.AttackPercent)
            {
                valueStrFormat = "{2}%";
                // Rounds to two decimals, scales by 100 and truncates to an int. For example, 0.15
                // gives 15.000000000000002 after scaling, then 15, and shows as "+15%".
                valueReal = (int)(System.Math.Round((double)value, 2) * 100d);
            }
            Debug.Log("#CellType# value: " + value + "" + "valueReal: " + valueReal);
            // The sentinel test uses the raw float value, not valueReal, so it is not affected by
            // the scaling above.
            if (value == SplitNum) valueStr = string.Format("<color={0}>{1}</color> ", color1, ToDesc(evt));
            else if (show) valueStr = string.Format("<color={0}>{1}" + valueStrFormat + "</color> <color={3}>{4}</color> ", color0, valueReal < 0 ? "-" : "+", Mathf.Abs(valueReal), color1, ToDesc(evt));
            else valueStr = string.Format("<color={1}>{2}</color> ", color0, color1, ToDesc(evt));
            // The value string built above is discarded for the events handled from here on.
            // DropAnReward treats 0 as nothing to drop, and any other value gets the fixed reward
            // text with no number inserted.
            if (evt == RoleEventEnum.DropAnReward)
            {
                if (value == 0) return ScriptLocalization.Data_MapInScript_EventDescript.Event_StarveToItemOrEquip;
                else return ScriptLocalization.Data_MapInScript_EventDescript.Event_DropAnReward;
            }
            if (evt == RoleEventEnum.DropAnItemOrEat)
            {
                // Here -1 means no item. Any other value is taken as an item id, truncated to int,
                // whose name fills placeholder {0} of the eat or drop template.
                if (value == -1) return ScriptLocalization.Data_MapInScript_EventDescript.Event_StarveToItemOrEquip;
                // The DataManager is resolved on each call through GameManagerEntry. Which
                // template is used depends on IfEat for that same item id.
                DataManager mgr = GameManagerEntry.GetManager<DataManager>();
                LocalizedString itemName = mgr.GetItemData((int)value).Name;
                bool ifEat = mgr.IfEat((int)value);
                if (ifEat)
                    return string.Format(ScriptLocalization.Data_MapInScript_EventDescript.Event_EatAnItem, itemName);
                else 
                    return string.Format(ScriptLocalization.Data_MapInScript_EventDescript.Event_DropAnItem, itemName);
            }
            if (evt == RoleEventEnum.LowerThanARecoverHp)
            {
                // The fraction is scaled to a percent before it goes into the template. For
                // example, 0.3 becomes 30.
                return string.Format(ScriptLocalization.Data_MapInScript_EventDescript.Event_LowerThanARecoverHp, value * 100);
            }
            // These event types produce null, not an empty string, so callers must handle null.
            // ToDesc does return text for some of them.
            if (evt == RoleEventEnum.EventEnd || evt == RoleEventEnum.EventNowEnd ||
                evt == RoleEventEnum.Gain || evt == RoleEventEnum.MainEvent || evt == RoleEventEnum.RandomEvent
                || evt == RoleEventEnum.StartCook)
                return null;
            return valueStr;
        }
        /// <summary>
        /// 格式化事件描述
        /// 如果输入的value值==SplitNum，则只用color1显示事件描述，不显示数值
        /// </summary>
        public static string FormatEvent(float value, RoleEventEnum evt, string color0, string color1, bool show, bool nothing)
        {
            // Follows the same steps as FormatEventInDesc, except for the percent-type events
            // below. Those are expected as whole numbers already and are printed without a "%"
            // sign.
            string valueStr = string.Empty;
            string valueStrFormat = "{2:0}";
            float valueReal = (int)value;
            // As in FormatEventInDesc, nothing wins over every other argument and returns the
            // fixed text at once.
            if (nothing) return ScriptLocalization.Data_MapInScript_EventDescript.Event_StarveToItemOrEquip;
            //暴击相关换算成百分数
            if (evt == RoleEventEnum.CritOnce || evt == RoleEventEnum.Crit ||
                evt == RoleEventEnum.HpToCritR || evt == RoleEventEnum.StarveToCritR)
            {
                valueStrFormat = "{2:N1}%";
                // Crit-type events still scale a fraction by 100 and add "%". For example, 0.125
                // becomes 12.5 and shows as "+12.5%".
                valueReal = value * 100;
            }
            if (evt == RoleEventEnum.MaxHpPercent || evt == RoleEventEnum.HpPercent ||
                evt == RoleEventEnum.ArmorPercent || evt == RoleEventEnum.AttackPercent)
            {
                valueStrFormat = "{2}";
                // Unlike FormatEventInDesc, there is no scaling and no "%" here. The value is only
                // truncated, so 15.9 shows as "+15".
                valueReal = (int)(value);
            }
            Debug.Log("#CellType# value: " + value  +""+ "valueReal: " + valueReal);
            // Same sentinel check as in FormatEventInDesc. A match prints only the colored
            // description.
            if (value == SplitNum) valueStr = string.Format("<color={0}>{1}</color> ", color1, ToDesc(evt));
            else if (show) valueStr = string.Format("<color={0}>{1}" + valueStrFormat + "</color> <color={3}>{4}</color> ", color0, valueReal < 0 ? "-" : "+", Mathf.Abs(valueReal), color1, ToDesc(evt));
            else valueStr = string.Format("<color={1}>{2}</color> ", color0, color1, ToDesc(evt));
            if (evt == RoleEventEnum.DropAnReward)
            {
                // The same special cases follow as in FormatEventInDesc. 0 here and -1 for
                // DropAnItemOrEat mean that there is nothing to show.
                if (value == 0) return ScriptLocalization.Data_MapInScript_EventDescript.Event_StarveToItemOrEquip;
                else return ScriptLocalization.Data_MapInScript_EventDescript.Event_DropAnReward;
            }
            if (evt == RoleEventEnum.DropAnItemOrEat)
            {
                if (value == -1) return ScriptLocalization.Data_MapInScript_EventDescript.Event_StarveToItemOrEquip;
                DataManager mgr = GameManagerEntry.GetManager<DataManager>();
                LocalizedString itemName = mgr.GetItemData((int)value).Name;
                bool ifEat = mgr.IfEat((int)value);
                if (ifEat)
                    return string.Format(ScriptLocalization.Data_MapInScript_EventDescript.Event_EatAnItem, itemName);
                else 
                    return string.Format(ScriptLocalization.Data_MapInScript_EventDescript.Event_DropAnItem, itemName);
            }
            if (evt == RoleEventEnum.LowerThanARecoverHp)
            {
                // LowerThanARecoverHp is still multiplied by 100 in this variant, even though the
                // percent-type events above are not.
                return string.Format(ScriptLocalization.Data_MapInScript_EventDescript.Event_LowerThanARecoverHp, value * 100);
            }
            // These event types also return null here. Callers that concatenate the result must
            // check for it.
            if (evt == RoleEventEnum.EventEnd || evt == RoleEventEnum.EventNowEnd ||
                evt == RoleEventEnum.Gain || evt == RoleEventEnum.MainEvent || evt == RoleEventEnum.RandomEvent
                || evt == RoleEventEnum.StartCook)
                return null;
            return valueStr;
        }

        /// <summary>
        /// 根据内部权重抽取结果
        /// </summary>
        /// <param name="pbbs"></param>
        /// <returns></returns>
        public static int GetRandomEventZz(List<int> pbbs)
        {
            // Sums the weights, draws a point in the total range, and walks the list subtracting
            // each weight until the point falls inside one. The chance of each index is
            // proportional to its weight, and a zero weight is never chosen.
            int itemWeight = 0;
            pbbs.ForEach(x => { itemWeight += x; });
            // Uses ZzRandom in place of UnityEngine.Random and relies on the result lying in [0,
            // itemWeight).
            int result = ZzRandom.Range(0, itemWeight);
            for (int i = 0; i < pbbs.Count; i++)
            {
                // Example: for weights [10, 30, 60] and a draw of 45, index 0 fails (45 is not
                // below 10, leaving 35), index 1 fails (35 is not below 30, leaving 5), and index
                // 2 is returned because 5 is below 60.
                if (result < pbbs[i])
                    return i;
                result -= pbbs[i];
            }
            // Reached only if the draw is not below the total. For an empty list the loop never
            // runs and this returns -1.
            return pbbs.Count - 1;
        }

        /// <summary>
        /// 根据内部权重抽取结果
        /// </summary>
        /// <param name="pbbs"></param>
        /// <returns></returns>
        
        public static int GetRandomEvent(List<int> pbbs)
        {
            // Same cumulative walk as GetRandomEventZz, drawing from UnityEngine.Random instead.
            int itemWeight = 0;
            pbbs.ForEach(x => { itemWeight += x; });
            // UnityEngine.Random.Range with int arguments excludes the upper bound, so the draw
            // lies in [0, total) when the total is positive. An empty list gives Range(0, 0),
            // which returns 0, and the method returns -1.
            int result = UnityEngine.Random.Range(0, itemWeight);
            for (int i = 0; i < pbbs.Count; i++)
            {
                // Because the draw is never negative, a zero-weight entry cannot pass this test
                // and is skipped.
                if (result < pbbs[i])
                    return i;
                result -= pbbs[i];
            }
            return pbbs.Count - 1;
        }
        public static readonly int NegativeEvt = 10;
    }
}
