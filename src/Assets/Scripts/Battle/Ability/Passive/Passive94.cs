/*
 * Keeps a round countdown on its UI tip. At the end of rounds matched by IsMatchRound for _round,
 * it plays the cast animation and effect, then has the owner fill its dice with an Ability draw
 * type.
 */
using System.Collections;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Ability.Passive;
using RensaNix.SyreTia.Battle;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.Role;

namespace RensaNix.SyreTia.Assets.Scripts.Battle.Ability.Passive
{
    public class Passive94 : BasePassiveAbility
    {
        private int _round;
        private PassiveAbilityType _type = PassiveAbilityType.Passive94;
        public override PassiveAbilityType Type => _type;

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(1);

            _round = (int) parameters[0];
        }

        protected override void OnBattleStart()
        {
            UITipsPassiveAbility.ShowNumTips(true);
            UpdateRoundCount();
        }

        private void UpdateRoundCount()
        {
            var battleManager = GameManagerEntry.GetManager<BattleManager>();
            // Counts down to zero and wraps: _round 3 shows 2, 1, 0 for RoundCountUseful 0, 1, 2;
            // a zero _round throws.
            int value = (_round - 1) - battleManager.RoundCountUseful % _round;
            UITipsPassiveAbility.SetNumTips(value);
        }

        protected override void OnRoundStart()
        {
            UpdateRoundCount();
        }
        
        protected override IEnumerator OnRoundEnd()
        {
            if (IsMatchRound(_round))
            {
                var castAnimation = PlayCastAnimation();
                yield return CastParseEffect();
                yield return castAnimation;
                // Runs only after the cast animation has been waited on, so the refill follows the
                // cast.
                yield return Owner.FullFillDices(DrawCardType.Ability);
                
            }
        }

        public override string Description => ConstructDesc(_round);
    }
}
