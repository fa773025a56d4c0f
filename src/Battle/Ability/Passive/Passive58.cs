/*
 * Every _round-th round, at round end, this raises how many dice both the owner and the enemy
 * replenish by the same amount, then plays the cast animation and effect.
 */
using System.Collections;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Ability.Passive;
using RensaNix.SyreTia.GameFramework.Base;

namespace RensaNix.SyreTia.Battle.Ability.Passive
{
    public class Passive58 : BasePassiveAbility
    {
        private int _round;
        private int _drawCardCount;

        public override PassiveAbilityType Type => PassiveAbilityType.Passive58;

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(2);
            _round = (int)parameters[0];
            _drawCardCount = (int)parameters[1];
        }

        protected override IEnumerator OnRoundEnd()
        {
            var manager = GameManagerEntry.GetManager<BattleManager>();
            // With _round 3 this fires at rounds 3, 6 and 9. _round must not be 0, because integer
            // modulo by zero throws.
            if (manager.RoundCount % _round == 0)
            {
                // The increase is added each time this fires, so it builds up over the battle for
                // both sides.
                Owner.DiceSupplier.ReplenishAmount += _drawCardCount;
                Owner.Enemy.DiceSupplier.ReplenishAmount += _drawCardCount;

                var castAnimation = PlayCastAnimation();

                yield return CastParseEffect();

                yield return castAnimation;
            }
        }

        public override string Description => ConstructDesc(_round, _drawCardCount);
    }
}
