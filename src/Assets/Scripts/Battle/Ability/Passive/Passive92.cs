/*
 * Keeps a round countdown on the UI tip, refreshed at battle start and each round start. At the
 * end of rounds matched by IsMatchRound for _round, it swaps the current HP of the owner and the
 * enemy, then plays the cast animation and effect.
 */
using System.Collections;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Ability.Passive;
using RensaNix.SyreTia.Battle;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.Role;

namespace RensaNix.SyreTia.Assets.Scripts.Battle.Ability.Passive
{
    public class Passive92 : BasePassiveAbility
    {
        private int _round;
        private PassiveAbilityType _type = PassiveAbilityType.Passive92;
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
            // With _round 2, the tip alternates 1, 0, 1, 0 as RoundCountUseful goes 0, 1, 2, 3; a
            // zero _round makes the modulo throw.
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
                // Both values are captured before either write, so the second assignment still
                // uses the original HP: owner 30 and enemy 50 become 50 and 30.
                int ownerHp=Owner.RoleState.Hp;
                int enemyHp=Owner.Enemy.RoleState.Hp;
                var ownerHpAttr = Owner.RoleState.GetAttribute(AttributeName.Hp);
                ownerHpAttr.CurrentValue = enemyHp;
                var enemyHpAttr = Owner.Enemy.RoleState.GetAttribute(AttributeName.Hp);
                enemyHpAttr.CurrentValue = ownerHp;
                
                var castAnimation = PlayCastAnimation();
                yield return CastParseEffect();
                yield return castAnimation;
            }
        }

        public override string Description => ConstructDesc(_round);
    }
}
