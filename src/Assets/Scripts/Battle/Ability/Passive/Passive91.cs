/*
 * Shows a countdown on the ability's UI tip, refreshed at battle start and at each round start. At
 * the end of rounds that IsMatchRound accepts for _round, it swaps the owner's and the enemy's
 * attack. Round-scoped attack effects on both sides are cleared first; each side then gets a
 * persistent flat modifier toward the other side's total from before the clear.
 */
using System.Collections;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Ability.Passive;
using RensaNix.SyreTia.Battle;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.Role;

namespace RensaNix.SyreTia.Assets.Scripts.Battle.Ability.Passive
{
    public class Passive91 : BasePassiveAbility
    {
        private int _round;
        private PassiveAbilityType _type = PassiveAbilityType.Passive91;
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
            // Counts down from _round - 1 to 0 as RoundCountUseful rises: with _round 3, counts 0,
            // 1, 2, 3 show 2, 1, 0, 2. A _round of zero makes the modulo throw.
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
                // Both totals are read before anything is cleared, so the swap uses totals that
                // include this round's effects.
                int ownerAttack = Owner.RoleState.Attack;
                int enemyAttack = Owner.Enemy.RoleState.Attack;
                Owner.RoleState.ClearAttributeRoundEffect(AttributeName.Attack);
                Owner.Enemy.RoleState.ClearAttributeRoundEffect(AttributeName.Attack);

                // For example, if the owner's 10 becomes 8 after the clear and the enemy stays at
                // 6, the owner gets -2 and reaches 6, and the enemy gets +4 and reaches 10.
                int ownerAttackDiff= enemyAttack - Owner.RoleState.Attack;
                var ownerAttackAttr = Owner.RoleState.GetAttribute(AttributeName.Attack);
                var modifier = new AttributeModifier(ownerAttackDiff, 0, Modifier.Persistent);
                ownerAttackAttr.AddModifier(ModifierType.Round, modifier);
                
                int enemyAttackDiff= ownerAttack - Owner.Enemy.RoleState.Attack;
                var enemyAttackAttr = Owner.Enemy.RoleState.GetAttribute(AttributeName.Attack);
                modifier = new AttributeModifier(enemyAttackDiff, 0, Modifier.Persistent);
                enemyAttackAttr.AddModifier(ModifierType.Round, modifier);

                var castAnimation = PlayCastAnimation();
                yield return CastParseEffect();
                yield return castAnimation;
            }
        }

        public override string Description => ConstructDesc(_round);
    }
}
