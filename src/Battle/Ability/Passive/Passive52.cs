/*
 * At each round end, if the owner's armor is above a threshold, strips the armor down to 1. The
 * owner then casts a physical effect on the enemy, scaled as a percent of the armor held.
 */
namespace RensaNix.SyreTia.Battle.Ability.Passive
{
    using System.Collections;
    using RensaNix.SyreTia.Ability;
    using RensaNix.SyreTia.Ability.Passive;
    using RensaNix.SyreTia.Role;

    public class Passive52 : BasePassiveAbility
    {
        private int _armorThreshold;
        private float _damagePercent;

        public override PassiveAbilityType Type => PassiveAbilityType.Passive52;

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(2);
            _armorThreshold = (int)parameters[0];
            _damagePercent = parameters[1];
        }

        protected override void OnBattleStart()
        {
            UITipsPassiveAbility.SetNumTips(_armorThreshold);
            UITipsPassiveAbility.ShowNumTips();
        }

        protected override IEnumerator OnRoundEnd()
        {
            yield return CheckAndCast();
        }

        private IEnumerator CheckAndCast()
        {
            // Armor is read here, before the effect runs, and the callback uses this captured
            // value even if armor changes while waiting.
            var armor = Owner.RoleState.Armor;
            if (armor > _armorThreshold)
            {
                var castAnimation = PlayCastAnimation();
                yield return CastParseEffect(null, () =>
                {
                    // The cast truncates toward zero, and the result is negated. For example,
                    // armor 7 at 0.5 gives 3.5, then 3, then -3.
                    var damage = -(int)(armor * _damagePercent);
                    // Adding 1 minus the captured armor leaves exactly 1; for example, 10 plus -9
                    // gives 1.
                    Owner.GainArmor(-armor + 1);
                    Owner.CastPhysicalEffect(Owner.Enemy, damage);
                });
                yield return castAnimation;
            }
        }

        public override string Description => ConstructDesc(_armorThreshold, ToPercent(_damagePercent));
    }
}
