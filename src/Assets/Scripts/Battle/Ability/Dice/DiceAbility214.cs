/*
 * Gives a dice card a chance to fire at the end of a turn while it is on site, rolled when the
 * card enters the hand. When it fires, the owner takes a physical effect based on its own attack,
 * and then up to _cardCount random enemy hand cards are destroyed. OnAddHand stores the roll in
 * IsCastable and OnTurnEndInSite uses it up, so the roll must come before the turn end. Desc and
 * CompareInfo format the two parsed parameters for display.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Dice;
using RensaNix.SyreTia.Battle.Utility;
using RensaNix.SyreTia.Role;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.Utility;
using System.Linq;
using RensaNix.SyreTia.UI;
using UniRx;

namespace RensaNix.SyreTia.Assets.Scripts.Battle.Ability.Dice
{
    /// <summary>
    /// 烟雾
    /// - 有x%几率化形为雾气，回合结束受到己方攻击，撕下对方n张手牌
    /// 
    /// 实现流程:
    /// 加入手牌时计算概率
    /// 回合结束时判断计算过概率且为真
    /// 受到我方攻击
    /// 开始撕手牌
    /// </summary>
    public class DiceAbility214 : BaseDiceAbility
    {
        public override DiceAbilityType Type => DiceAbilityType.DiceAbility214;

        private float _prob;
        private int _cardCount;

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(2);

            _prob = parameters[0];
            _cardCount = (int)parameters[1];
        }

        public override void OnAddHand()
        {
            // The roll happens once each time the card enters the hand. With _prob 0.3, a roll of
            // 0.25 arms the card and a roll of 0.4 does not.
            IsCastable = ZzRandom.Value <= _prob;
        }

        public override IEnumerator OnTurnEndInSite()
        {
            if (IsCastable == false) yield break;
            // Cleared before any yield, so one roll leads to one cast.
            IsCastable = false;

            yield return AnimateCast();

            // Passes the negated attack value of the owner to TakePhysicalEffect.
            Owner.TakePhysicalEffect(-Owner.RoleState.Attack);

            // Clamped to the enemy's hand size: with _cardCount 3 and 2 enemy cards, both cards
            // are taken.
            int count = Mathf.Min(_cardCount, Enemy.HandDices.Count);
            var diceEntities = RandomUtility.RandomGetElements(Enemy.HandDices, count);
            ObservableYieldInstruction<UniRx.Unit> yieldInstruction = null;
            foreach (var entity in diceEntities)
            {
                var diceEntity = entity;
                yieldInstruction = CastParseEffect(diceEntity.GetEffectRoot(),
                    () =>
                        Enemy.RemoveHandDice(diceEntity, DiceEntity.DiceConsumeType.Destroy)).ToYieldInstruction();
            }

            // Each ToYieldInstruction starts its effect at once, so the removals overlap. Only the
            // instruction from the last card is waited on, and it stays null when no card was
            // picked.
            yield return yieldInstruction;

            // The enemy hand UI is rebuilt after the removals.
            yield return Enemy.UpdateHandDicesUI();
        }

        public override string Desc => ConstructDesc(ToAbsPercent(_prob), ToAbsInt(_cardCount));

        public override string CompareInfo<T>(T other, BaseAbility.CompareType type)
        {
            var d = other as DiceAbility214;
            return ConstructDesc(
                CompareAbsPercent(type, _prob, d._prob),
                CompareAbsInt(type, _cardCount, d._cardCount));
        }
    }
}
