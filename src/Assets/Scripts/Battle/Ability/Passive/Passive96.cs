/*
 * Combines two round-end swaps under one trigger. On rounds matched by IsMatchRound for _round, it
 * swaps attack using persistent flat modifiers after clearing round-scoped attack effects, then
 * swaps current HP. The UI tip shows a countdown refreshed at battle start and at each round
 * start.
 */
using System.Collections;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Ability.Passive;
using RensaNix.SyreTia.Battle;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.Role;

namespace RensaNix.SyreTia.Assets.Scripts.Battle.Ability.Passive
{
    public class Passive96 : BasePassiveAbility
    {
        private int _round;
        private PassiveAbilityType _type = PassiveAbilityType.Passive96;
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
            // With _round 3 and RoundCountUseful 4, 2 - 1 gives 1; a zero _round throws on the
            // modulo.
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
                // The totals are taken before the clear, so each side is moved toward the other's
                // pre-clear attack.
                int ownerAttack = Owner.RoleState.Attack;
                int enemyAttack = Owner.Enemy.RoleState.Attack;
                Owner.RoleState.ClearAttributeRoundEffect(AttributeName.Attack);
                Owner.Enemy.RoleState.ClearAttributeRoundEffect(AttributeName.Attack);

                // For example, if the owner's 9 drops to 7 after the clear and the enemy has 4,
                // the owner gets -3 to reach 4 and the enemy gets +5 to reach 9.
                int ownerAttackDiff= enemyAttack - Owner.RoleState.Attack;
                var ownerAttackAttr = Owner.RoleState.GetAttribute(AttributeName.Attack);
                var modifier = new AttributeModifier(ownerAttackDiff, 0, Modifier.Persistent);
                ownerAttackAttr.AddModifier(ModifierType.Round, modifier);
                
                int enemyAttackDiff= ownerAttack - Owner.Enemy.RoleState.Attack;
                var enemyAttackAttr = Owner.Enemy.RoleState.GetAttribute(AttributeName.Attack);
                modifier = new AttributeModifier(enemyAttackDiff, 0, Modifier.Persistent);
                enemyAttackAttr.AddModifier(ModifierType.Round, modifier);
                
                // The HP swap is independent of the attack swap; both HP values are read before
                // either write, so owner 20 and enemy 35 become 35 and 20.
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
