/*
 * Shared base for behaviour-tree action tasks that drive the enemy's dice play. OnInit fetches the
 * battle manager and caches its enemy and player entities, so every helper here reads those fields
 * and relies on initialisation having run first. Subclasses override OnExecute and
 * ActionCoroutine. The helpers pick a usable hand die either through point indices from AIHelper
 * or by sorting a given list on MaxPoint.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using NodeCanvas.BehaviourTrees;
using NodeCanvas.Framework;
using UniRx;
using RensaNix.SyreTia.Battle;
using RensaNix.SyreTia.Battle.AI;
using RensaNix.SyreTia.Dice;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.Role;
using RensaNix.SyreTia.Utility;

namespace RensaNix.SyreTia.AI.Actions
{
    public class BaseAIAction : ActionTask<BehaviourTreeOwner>
    {
        protected const float _SelectDiceInterval = 0.4f;

        protected EnemyEntity _monsterEntity;
        protected BattleManager _battleManager;
        protected PlayerEntity _playerEntity;


        protected override string OnInit()
        {
            _battleManager = GameManagerEntry.GetManager<BattleManager>();
            _monsterEntity = _battleManager.EnemyEntity;
            _playerEntity = _battleManager.PlayerEntity;
            // A null result reports successful initialisation to NodeCanvas.
            return null;
        }

        protected override void OnExecute()
        {
            UnityEngine.Debug.Log("AI Action:" + GetType().Name);
        }

        //按顺序提取手牌中的卡牌
        protected DiceEntity GetCardAccordingToOrder(AIConstant.TossDiceOrder order)
        {
            // Only FromMaxToMin takes the highest card; every other order value falls back to the
            // lowest-point card.
            switch (order)
            {
                case AIConstant.TossDiceOrder.FromMaxToMin:
                    return GetMaxPointUsableHandCard();
                default:
                    return GetMinPointUsableHandCard();
            }
        }

        //拿手牌中最大点数的牌
        protected DiceEntity GetMaxPointUsableHandCard()
        {
            // The index from AIHelper is applied back to the same list it was computed on.
            var usableHandCards = _monsterEntity.UsableHandDices;
            int index = AIHelper.GetMaxPointCardIndex(usableHandCards);
            return usableHandCards[index];
        }

        //拿手牌中最小点数的牌
        protected DiceEntity GetMinPointUsableHandCard()
        {
            List<DiceEntity> usableHandCards = _monsterEntity.UsableHandDices;
            int index = AIHelper.GetMinPointCardIndex(usableHandCards);
            return usableHandCards[index];
        }

        protected DiceEntity GetDiceByOrder(List<DiceEntity> dices, AIConstant.TossDiceOrder order)
        {
            switch (order)
            {
                case AIConstant.TossDiceOrder.FromMinToMax:
                    // OrderBy is stable, so among dice sharing the lowest MaxPoint the earliest in
                    // the list wins; First throws on an empty list.
                    return dices.OrderBy(dice => dice.MaxPoint).First();
                case AIConstant.TossDiceOrder.FromMaxToMin:
                    // Reversing the ascending sort yields the highest MaxPoint, and among ties the
                    // last one in the list is taken.
                    return dices.OrderBy(dice => dice.MaxPoint).Reverse().First();
                default:
                    // Any other order picks a random die from the list.
                    return dices[ZzRandom.Range(0, dices.Count)];
            }
        }

        protected bool CanTossDice()
        {
            return _monsterEntity.CanTossDice();
        }

        protected virtual IEnumerator ActionCoroutine()
        {
            yield break;
        }
    }
}
