/*
 * Blocks HP loss for the rest of a round when the owner's compare point is negative by less than
 * the threshold. After the comparison it sets RoleState.LockHpDown and records that it did; the
 * round-end clear step lifts the lock only if this ability set it, and round start resets the
 * record.
 */
using System.Collections;
using UnityEngine;
using RensaNix.SyreTia.Role;

namespace RensaNix.SyreTia.Ability.Passive
{
    public class DamageImmunityDiffLess : BasePassiveAbility
    {
        public override PassiveAbilityType Type => PassiveAbilityType.DamageImmunityDiffLess;
        private int _pointThreshold;

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(1);
            _pointThreshold = (int) parameters[0];
        }

        protected override void InitOnBattleStart()
        {
            UITipsPassiveAbility.SetNumTips(_pointThreshold);
            UITipsPassiveAbility.ShowNumTips(true);
        }

        private bool _setDamageImmunity;

        protected override void OnRoundStart()
        {
            _setDamageImmunity = false;
        }

        protected override IEnumerator AfterComparePoint()
        {
            var pointDiff = Owner.GetComparePoint();
            // With threshold 3, a compare point of -2 locks HP, while -3 and 0 do not.
            if (pointDiff < 0 && Mathf.Abs(pointDiff) < _pointThreshold)
            {
                var castAnimation = PlayCastAnimation();
                Owner.RoleState.LockHpDown = true;
                _setDamageImmunity = true;
                // Waits for the effect first, then for the cast animation started above.
                yield return CastParseEffect();
                yield return castAnimation;
            }
        }

        protected override IEnumerator OnRoundEndClear()
        {
            // The flag keeps this from clearing a lock that something else set.
            if (_setDamageImmunity)
            {
                _setDamageImmunity = false;
                Owner.RoleState.LockHpDown = false;
            }

            yield break;
        }

        public override string Description => ConstructDesc(_pointThreshold);

        public override string CompareDesc(BasePassiveAbility other, CompareType type)
        {
            var damageImmunity = (DamageImmunityDiffLess) other;
            return ConstructDesc(CompareInt(type, _pointThreshold, damageImmunity._pointThreshold));
        }
    }
}
