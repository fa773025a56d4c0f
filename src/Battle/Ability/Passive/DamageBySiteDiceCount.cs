/*
 * After the point comparison, when the owner wins the settlement, deals damage to the enemy for
 * each die on site, waiting for the effect and then for the cast animation.
 */
using System;
using System.Collections;
using UnityEngine;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Ability.Passive;
using RensaNix.SyreTia.Dice;
using RensaNix.SyreTia.Role;
using RensaNix.SyreTia.UI;

namespace RensaNix.SyreTia.Battle.Ability.Passive
{
    public class DamageBySiteDiceCount : BasePassiveAbility
    {
        public override PassiveAbilityType Type => PassiveAbilityType.DamageBySiteDiceCount;
        private int _damageEachDice;

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(1);
            _damageEachDice = (int) parameters[0];
        }

        protected override IEnumerator AfterComparePoint()
        {
            // With no dice on site nothing plays.
            if (Owner.IsSettleWin() && Owner.SiteDices.Count > 0)
            {
                var castAnimation = PlayCastAnimation();
                yield return CastParseEffect(null, () =>
                {
                    // With 4 site dice and 2 per die, 8 is passed to CastPhysicalEffect; the value
                    // keeps its sign, while the description shows it as absolute.
                    Owner.CastPhysicalEffect(Owner.Enemy, Owner.SiteDices.Count * _damageEachDice);
                });
                yield return castAnimation;
            }
        }

        public override string Description => ConstructDesc(ToAbsInt(_damageEachDice));

        public override string CompareDesc(BasePassiveAbility other, CompareType type)
        {
            var damage = (DamageBySiteDiceCount) other;
            return ConstructDesc(CompareAbsInt(type, _damageEachDice, damage._damageEachDice));
        }
    }
}
