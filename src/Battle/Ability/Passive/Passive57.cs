/*
 * On rounds whose parity matches a parameter, this removes up to a set number of enemy hand dice
 * of one loader type just before points are compared, then makes the enemy draw the same number
 * back. The round start and round end hooks use the same parity test to switch between the
 * persistent and idle animations. Effects on the chosen dice start together and the last one is
 * awaited. Then the dice are destroyed, the hand UI is updated and the replacements are drawn.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UniRx;
using UnityEngine;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Ability.Passive;
using RensaNix.SyreTia.Dice;
using RensaNix.SyreTia.GameFramework.Base;

namespace RensaNix.SyreTia.Battle.Ability.Passive
{
    public class Passive57 : BasePassiveAbility
    {
        private int _round;
        private int _cardCount;
        private DiceLoaderType _cardType;

        public override PassiveAbilityType Type => PassiveAbilityType.Passive57;
        
        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(3);

            _round = (int)parameters[0];
            _cardCount = (int)parameters[1];
            _cardType = (DiceLoaderType)(int)parameters[2];
        }

        protected override void OnRoundStart()
        {
            if (IsMatchRound())
            {
                PlayPersistAnimation();
            }
        }

        protected override IEnumerator OnRoundEnd()
        {
            if (IsMatchRound())
                PlayIdleAnimation();
            yield break;
        }

        private bool IsMatchRound()
        {
            var battle = GameManagerEntry.GetManager<BattleManager>();
            // A _round of 0 matches an even RoundCount and a _round of 1 matches an odd one.
            return battle.RoundCount % 2 == _round;
        }

        protected override IEnumerator BeforeComparePoint()
        {
            // All returns true on an empty hand, so an enemy with no hand dice also makes this
            // skip.
            if (!IsMatchRound() || Owner.Enemy.HandDices.All(dice => dice.LoaderType != _cardType))
                yield break;

            var castAnimation = PlayCastAnimation();

            var count = 0;
            var targetDices = Owner.Enemy.HandDices
                .Where(dice => dice.LoaderType == _cardType)
                .ToList();

            // This limits the count to the dice available: a _cardCount of 3 with 2 matching dice
            // gives 2, and with 5 matching dice gives 3.
            count = _cardCount <= targetDices.Count ? _cardCount : targetDices.Count;

            targetDices = targetDices.Take(count).ToList();

            ObservableYieldInstruction<Unit> yieldInstruction = null;

            foreach (var diceEntity in targetDices)
                yieldInstruction = CastParseEffect(diceEntity.GetEffectRoot()).ToYieldInstruction();

            yield return yieldInstruction;

            foreach (var diceEntity in targetDices)
            {
                Owner.Enemy.RemoveHandDice(diceEntity, DiceEntity.DiceConsumeType.Destroy);
            }

            yield return Owner.Enemy.UpdateHandDicesUI(true, true);

            // The enemy draws exactly as many dice as were destroyed, using the Ability draw type.
            yield return Owner.Enemy.ReplenishDices(count, DrawCardType.Ability);

            yield return castAnimation;
        }

        public override string Description => ConstructDesc(_cardCount, DiceLoaderDesc.GetDesc(_cardType));
    }
}
