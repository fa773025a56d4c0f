/*
 * Counts the rounds in which the owner is settled as the loser. When the count reaches the
 * threshold, it resets the count and replenishes six dice for the owner. The counter starts at
 * zero in OnBattleStart and is shown on the number tip after every change.
 */
using System.Collections;
using UnityEngine;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Ability.Passive;
using RensaNix.SyreTia.Battle;

namespace RensaNix.SyreTia.Assets.Scripts.Battle.Ability.Passive
{
    public class Passive83 : BasePassiveAbility
    {
        private int _counter;

        private int _pointThreshold;

        public override PassiveAbilityType Type => PassiveAbilityType.Passive83;

        private int Counter
        {
            get => _counter;
            set
            {
                _counter = value;
                UITipsPassiveAbility.SetNumTips(_counter);
            }
        }

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(1);
            _pointThreshold = (int) parameters[0];
        }

        protected override void OnBattleStart()
        {
            Counter = 0;
            UITipsPassiveAbility.ShowNumTips();
        }

        protected override IEnumerator OnRoundEnd()
        {
            if (Owner.IsSettleLose())
            {
                Counter += 1;
                // With a threshold of 3, the third losing round triggers; a round that is not lost
                // leaves the count as it is rather than resetting it.
                if (Counter >= _pointThreshold)
                {
                    // A half-second pause comes before the count is reset and the cast animation
                    // starts.
                    yield return new WaitForSeconds(0.5f);
                    Counter = 0;
                    var castAnimation = PlayCastAnimation();
                    yield return CastParseEffect();
                    yield return castAnimation;
                    // The six dice are fixed here rather than taken from a parameter, and they are
                    // drawn only after the effect and the animation have finished.
                    yield return Owner.ReplenishDices(6, DrawCardType.Ability);
                }
            }
        }

        public override string Description => ConstructDesc(_pointThreshold);
    }
}
