/*
 * Shows a round countdown on its UI tip. At each turn end in rounds matched by IsMatchRound for
 * _round, it gives the owner a percentage change to physical damage taken that lasts for the
 * current round.
 */
using System.Collections;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Ability.Passive;
using RensaNix.SyreTia.Battle;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.Role;
using RensaNix.SyreTia.Utility;

namespace RensaNix.SyreTia.Assets.Scripts.Battle.Ability.Passive
{
    public class Passive95 : BasePassiveAbility
    {
        private int _round;
        /// <summary>
        /// This is the second config value, kept as a float because it is a percentage rather than
        /// a count.
        /// </summary>
        private float _damageTakenPercent;
        private PassiveAbilityType _type = PassiveAbilityType.Passive95;
        public override PassiveAbilityType Type => _type;

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(2);

            _round = (int) parameters[0];
            _damageTakenPercent = parameters[1];
        }

        protected override void OnBattleStart()
        {
            UITipsPassiveAbility.ShowNumTips(true);
            UpdateRoundCount();
        }

        private void UpdateRoundCount()
        {
            var battleManager = GameManagerEntry.GetManager<BattleManager>();
            // With _round 2, the tip reads 1, then 0, and repeats; a zero _round throws on the
            // modulo.
            int value = (_round - 1) - battleManager.RoundCountUseful % _round;
            UITipsPassiveAbility.SetNumTips(value);
        }

        protected override void OnRoundStart()
        {
            UpdateRoundCount();
        }
        
        protected override IEnumerator OnTurnEnd()
        {
            if (IsMatchRound(_round))
            {
                var attribute = Owner.RoleState.GetAttribute(AttributeName.PhysicalDamageTaken);
                // The flat part is zero; _damageTakenPercent is the percentage, and Description
                // shows it through ToAbsPercent.
                var modifier=new AttributeModifier(0, _damageTakenPercent, Modifier.CurrentRound);
                attribute.AddModifier(ModifierType.Round, modifier);
                
                var castAnimation = PlayCastAnimation();
                yield return CastParseEffect();
                yield return castAnimation;
            }
        }

        public override string Description => ConstructDesc(_round, _damageTakenPercent.ToAbsPercent());
    }
}
