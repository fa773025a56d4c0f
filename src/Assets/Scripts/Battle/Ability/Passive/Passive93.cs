/*
 * Shows a countdown to the next trigger on the UI tip, updated at battle start and at every round
 * start. At the end of rounds matched by IsMatchRound for _round, it exchanges the base armor of
 * the owner and the enemy, then plays the cast animation and effect.
 */
using System.Collections;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Ability.Passive;
using RensaNix.SyreTia.Battle;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.Role;

namespace RensaNix.SyreTia.Assets.Scripts.Battle.Ability.Passive
{
    public class Passive93 : BasePassiveAbility
    {
        private int _round;
        private PassiveAbilityType _type = PassiveAbilityType.Passive93;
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
            // Shows how many rounds remain before the count wraps: with _round 4 and
            // RoundCountUseful 5, 3 - 1 gives 2. A _round of zero throws on the modulo.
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
                // The reads and the writes below both use BaseValue, so each side keeps its own
                // armour modifiers on top of the swapped value.
                var ownerArmor=Owner.RoleState.GetAttribute(AttributeName.Armor).BaseValue;
                // Both base values are read before either is written, so owner base 3 and enemy
                // base 8 become 8 and 3.
                var enemyArmor=Owner.Enemy.RoleState.GetAttribute(AttributeName.Armor).BaseValue;
                var ownerArmorAttr = Owner.RoleState.GetAttribute(AttributeName.Armor);
                ownerArmorAttr.BaseValue=enemyArmor;
                var enemyArmorAttr = Owner.Enemy.RoleState.GetAttribute(AttributeName.Armor);
                enemyArmorAttr.BaseValue=ownerArmor;

                var castAnimation = PlayCastAnimation();
                yield return CastParseEffect();
                yield return castAnimation;
            }
        }

        public override string Description => ConstructDesc(_round);
    }
}
