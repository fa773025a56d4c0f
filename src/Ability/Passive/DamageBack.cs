/*
 * Retaliates at round end: when the owner's compare point is negative by more than the threshold
 * and the owner has dice on site, it casts a physical effect at the enemy scaled by attack and
 * site dice count.
 */
using System.Collections;
using UnityEngine;

namespace RensaNix.SyreTia.Ability.Passive
{
    public class DamageBack : BasePassiveAbility
    {
        public override PassiveAbilityType Type => PassiveAbilityType.DamageBack;
        private int _pointDiff;

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(1);
            _pointDiff = (int) parameters[0];
        }

        protected override void InitOnBattleStart()
        {
            UITipsPassiveAbility.SetNumTips(_pointDiff);
            UITipsPassiveAbility.ShowNumTips(true);
        }

        protected override IEnumerator OnRoundEnd()
        {
            var pointDiff = Owner.GetComparePoint();
            // With threshold 3, a compare point of -4 triggers and -3 does not.
            if (pointDiff < 0 && Mathf.Abs(pointDiff) > _pointDiff && Owner.SiteDices.Count > 0)
            {
                PlayCastAnimation();
                // The value is negated: with Attack 2 and 3 site dice, -6 is passed to
                // CastPhysicalEffect.
                var damage = -(Owner.RoleState.Attack * Owner.SiteDices.Count);
                yield return CastParseEffect(null, ()=>Owner.CastPhysicalEffect(Owner.Enemy, damage));
            }
        }

        public override string Description => ConstructDesc(_pointDiff);

        public override string CompareDesc(BasePassiveAbility other, CompareType type)
        {
            var damage = (DamageBack) other;
            return ConstructDesc(CompareInt(type, _pointDiff, damage._pointDiff));
        }
    }
}
