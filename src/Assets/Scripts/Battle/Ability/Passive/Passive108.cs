/*
 * Adds up the owner's HP changes in one direction, and each time the running total crosses a share
 * of max HP, forces the enemy to discard cards at random. The sign of the first parameter picks
 * the direction: negative counts losses and positive counts gains. The CurrentHp hook feeds
 * _hpChangeAggregate, the remainder carries over to later changes, and InitOnBattleStart resets it
 * each battle.
 */
using System.Collections;
using UnityEngine;
using UniRx;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Ability.Passive;
using RensaNix.SyreTia.Role;

namespace RensaNix.SyreTia.Assets.Scripts.Battle.Ability.Passive
{
    // 12.玩家每失去一定量生命，使对方丢弃X张卡牌。（例如每失去5%最大生命，使对方丢1张卡牌，可能失去10%，导致丢2张卡）（玩家专属）率
    // 参数1 -> 0.05 每次损失 X 最大生命
    // 参数2 -> 1 丢弃 X 张卡牌
    // 例子：-0.05 1
    public class Passive108 : BasePassiveAbility
    {
        private float _hpPercent;
        private int _diceCount;

        /// <summary>
        /// Leftover HP change below one threshold, carried across events within a battle.
        /// </summary>
        private int _hpChangeAggregate;

        public override PassiveAbilityType Type => PassiveAbilityType.Passive108;

        protected override AttributeName[] FocusedAttributes { get; } = { AttributeName.CurrentHp };

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(2);
            _hpPercent = parameters[0];
            _diceCount = (int)parameters[1];
        }

        protected override void HandleAttributeChange(object sender, AttributeChangeEventArgs args)
        {
            // Truncated to int, so fractional changes are dropped.
            var diff = (int)(args.CurrentValue - args.LastValue);
            if ((_hpPercent < 0 && diff < 0) || (_hpPercent > 0 && diff > 0))
            {
                _hpChangeAggregate += Mathf.Abs(diff);
                // Threshold in HP: MaxHp 100 with -0.05 gives 5. A value that truncates to 0 is
                // raised to 1, so the division below never divides by zero.
                var threshold = (int)(Owner.RoleState.MaxHp * Mathf.Abs(_hpPercent));
                threshold = threshold == 0 ? 1 : threshold;
                // One step per whole threshold: an aggregate of 12 with threshold 5 gives 2 steps
                // and leaves 2.
                var discardCount = _hpChangeAggregate / threshold;
                if (discardCount != 0)
                {
                    PlayCastAnimation();
                    CastParseEffect().ToYieldInstruction();
                    _hpChangeAggregate = _hpChangeAggregate % threshold;
                    // Each step discards _diceCount cards, so 2 steps with a count of 1 discard 2.
                    ForceEnemyDiscard(discardCount* _diceCount).ToYieldInstruction();
                }
            }
        }

        /// <summary>
        /// Discards at once, then waits half a second. The handler starts it without waiting, so
        /// the delay only holds this coroutine.
        /// </summary>
        private IEnumerator ForceEnemyDiscard(int count)
        {
            Enemy.CardDeck.RandomDiscard(count);
            yield return new WaitForSeconds(0.5f);
        }

        protected override void InitOnBattleStart()
        {
            _hpChangeAggregate = 0;
        }

        #region 文本模板

        public override string Description => ConstructDesc(
                                                            ToAbsPercent(_hpPercent),
                                                            _diceCount);

        public override string CompareDesc(BasePassiveAbility other, CompareType type)
        {
            var o = (Passive108)other;
            return ConstructDesc(
                                 CompareAbsPercent(type, _hpPercent, o._hpPercent),
                                 CompareInt(type, _diceCount, o._diceCount));
        }

        #endregion
    }

}
