/*
 * Holds a pool of dice abilities built from its parameters, and after each point comparison its
 * owner wins, it pushes randomly chosen ones onto the opponent. ParseParameters reads the draw
 * count from the first value. It then splits the rest on the -9999 marker through SplitParams and
 * builds one configured dice ability per segment, each segment led by a DiceAbilityData id.
 * AfterComparePoint draws from that cache. It attaches a temporary copy to the enemy role state
 * when the enemy has none with that id. Inside the cast effect callback it inserts one trap card
 * per draw into the enemy deck at a random position.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UniRx;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Ability.Passive;
using RensaNix.SyreTia.Battle;
using RensaNix.SyreTia.Battle.Utility;
using RensaNix.SyreTia.Dice;
using RensaNix.SyreTia.Data.Equip;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.Utility;

namespace RensaNix.SyreTia.Assets.Scripts.Battle.Ability.Passive
{
    // 1.每当胜利时,将1个骰子卡「K1、K2、K3」加入对手的牌组中。（在多个事件技能牌中1个随机事件）率
    // 参数1 -> 添加数量
    // 参数2 -> 事件牌1ID 卡片类型（DiceAbilityData表的ID） （-9999分隔） 
    // 参数3 -> 事件牌1参数1
    // 参数4 -> 事件牌1参数2
    // 参数X -> 事件牌X帕参数 
    // 参数x -> 事件牌X+1ID 卡片类型（DiceAbilityData表的ID）（-9999分隔） 
    // ......
    // 例子：（8号牌为1点物理伤害，1号牌为定做1，2为最大），卡片作为临时的卡放到对手的卡组中
    // 1 -9999 8 1 -9999 1 -9999 2
    public class Passive105: BasePassiveAbility
    {
        /// <summary>
        /// Number of draws from the cache per win, truncated from the first parameter, so 1.7 gives
        /// 1.
        /// </summary>
        private int _cardCount;

        /// <summary>
        /// Configured dice abilities, one per -9999 segment, used as templates for both the
        /// temporary abilities and the trap card ids.
        /// </summary>
        private List<BaseDiceAbility> _diceAbilityCache;

        public override PassiveAbilityType Type => PassiveAbilityType.Passive105;

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParametersRatherThan(1);
            _cardCount = (int)parameters[0];
            // For 1 -9999 8 1 -9999 1 -9999 2 this yields the segments [8,1], [1] and [2].
            var splitParams = SplitParams(-9999);
            _diceAbilityCache = new List<BaseDiceAbility>();
            foreach (var param in splitParams)
            {
                Debug.Log("Params:" + ArrayUtility.PrintFloat(param));
                var dataManager = GameManagerEntry.GetManager<Data.DataManager>();
                // The segment's first value picks the data row, whose ExecutionId selects the
                // ability type, and the remaining values become that ability's own parameters, so
                // [8,1] builds row 8's ability with parameters [1].
                var diceAbilityData = dataManager.GetDiceAbilityData((int)param[0]);
                var abilityManager = GameManagerEntry.GetManager<AbilityManager>();
                var diceAbility = abilityManager.CreateDiceAbility((DiceAbilityType)diceAbilityData.ExecutionId, diceAbilityData.Id);
                diceAbility.ParseParameters(param.Skip(1).ToArray());
                diceAbility.ParseEffects();
                _diceAbilityCache.Add(diceAbility);
            }
        }

        /// <summary>
        /// Bounds the marker indexes with -1 in front and Parameters.Length at the end, so each
        /// pair of neighbouring bounds gives one exclusive range. Adjacent or trailing markers
        /// produce empty runs.
        /// </summary>
        private List<List<float>> SplitParams(float splitValue)
        {
            var splitIndex = new List<int>();
            splitIndex.Add(-1);
            for (var i = 0; i < Parameters.Length; i++)
            {
                // Values are floats, so the marker is matched approximately rather than with ==.
                if (Mathf.Approximately(Parameters[i], splitValue))
                {
                    splitIndex.Add(i);
                }
            }
            splitIndex.Add(Parameters.Length);
            Debug.Log("Index:" + ArrayUtility.PrintInt(splitIndex));

            var splitParams = new List<List<float>>();
            var floatList = Parameters.ToList();
            for (var i = 0; i < splitIndex.Count - 1; i++)
            {
                // Length is the gap between neighbouring bounds minus one; for 1 -9999 8 1 the
                // bounds are -1, 1, 4, giving [1] and then [8,1].
                var oneParam = floatList.GetRange(splitIndex[i] + 1, splitIndex[i + 1] - splitIndex[i] - 1);
                splitParams.Add(oneParam);
            }
            //去掉第一个
            splitParams.RemoveAt(0);
            return splitParams;
        }

        protected override IEnumerator AfterComparePoint()
        {
            if (Owner.IsSettleWin())
            {
                var diceAbilities = new List<BaseDiceAbility>();
                // Each draw is independent, so one ability can be picked several times and each
                // pick still adds its own trap card.
                for (int i = 0; i < _cardCount; i++)
                {
                    var diceAbility = _diceAbilityCache[ZzRandom.Range(0, _diceAbilityCache.Count)];
                    // The temporary ability is attached only when the enemy has none with this id,
                    // so repeated picks of one id attach it once while diceAbilities still records
                    // every pick.
                    if (Owner.Enemy.RoleState.TmpDiceAbilities.All(dice => dice.Id!=diceAbility.Id))
                    {
                        var tmpAbility = DiceAbility.Create(DiceAbility.AttachType.Tmp, diceAbility.Id, diceAbility.Parameters);
                        Owner.Enemy.RoleState.AddDiceAbility(tmpAbility);
                    }
                    diceAbilities.Add(diceAbility);
                }

                // The animation is started before the effect and awaited after it, so both play
                // together.
                var castAnimation = PlayCastAnimation();
                yield return CastParseEffect(null, () =>
                {
                    foreach (var diceAbility in diceAbilities)
                    {
                        // One card of the picked ability's id per draw, inserted at a random
                        // position.
                        Owner.Enemy.CardDeck.AddTrapCard(1, diceAbility.Id, CardDeck.AddCardPos.Random);
                    }
                });
                yield return castAnimation;
            }
        }

        #region 文本模板

        /// <summary>
        /// Only the draw count appears in the text; the pooled abilities are not described.
        /// </summary>
        public override string Description => ConstructDesc(
            ToAbsInt(_cardCount));

        public override string CompareDesc(BasePassiveAbility other, CompareType type)
        {
            var o = (Passive105)other;
            return ConstructDesc(
                                 CompareAbsInt(type, _cardCount, o._cardCount));
        }

        #endregion

    }
}
