/*
 * Passive ability that, on every _round-th round (as judged by IsMatchRound), adds attack and
 * armor to the owner. It keeps a countdown tip showing how many rounds remain. The countdown is
 * set at battle start and refreshed at each round start from BattleManager.RoundCountUseful.
 */
using System.Collections;
using UnityEngine;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Ability.Passive;
using RensaNix.SyreTia.Battle;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.Role;

namespace RensaNix.SyreTia.Assets.Scripts.Battle.Ability.Passive
{
    public class Passive99 : BasePassiveAbility
    {
        private int _round;
        private int _armor;
        private int _attack;

        public override PassiveAbilityType Type { get; } = PassiveAbilityType.Passive99;

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);

            CheckParameters(3);
            _round = (int)parameters[0];
            _armor = (int)parameters[1];
            _attack = (int)parameters[2];
        }

        /// <summary>
        /// Turns on the numeric tip before its first value is written.
        /// </summary>
        protected override void OnBattleStart()
        {
            UITipsPassiveAbility.ShowNumTips(true);
            UpdateRoundCount();
        }

        private void UpdateRoundCount()
        {
            BattleManager battleManager = GameManagerEntry.GetManager<BattleManager>();
            // This is the rounds left before the next trigger. For example, with _round 3 and
            // RoundCountUseful 4, the result is 3 - 1 - (4 % 3) = 1. _round must be nonzero,
            // because the modulo throws on zero.
            int num = _round - 1 - battleManager.RoundCountUseful % _round;
            UITipsPassiveAbility.SetNumTips(num);
        }

        protected override void OnRoundStart()
        {
            UpdateRoundCount();
        }

        protected override IEnumerator OnRoundEnd()
        {
            // IsMatchRound decides the trigger on its own. The countdown above is only displayed
            // and does not gate the effect.
            if (IsMatchRound(_round))
            {
                RoleAttribute attackAttr = Owner.RoleState.GetAttribute(AttributeName.Attack);
                // The attack bonus is marked Persistent under the Round type, and it is added
                // again on each matching round.
                AttributeModifier modifier = new AttributeModifier(_attack, 0, Modifier.Persistent);
                attackAttr.AddModifier(ModifierType.Round, modifier);
                Owner.GainArmor(_armor);

                var castAnimation = PlayCastAnimation();

                yield return CastParseEffect();

                yield return castAnimation;
            }
        }

        public override string Description
        {
            get => ConstructDesc(_round, ToAbsInt(_armor), ToAbsInt(_attack));
        }
    }
}
