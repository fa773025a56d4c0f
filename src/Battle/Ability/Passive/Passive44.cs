/*
 * Watches the enemy's deck from battle start to battle end, and the first time its size reaches
 * zero, adds an attack modifier to the owner and raises the owner's replenish amount by one.
 * _hasTakeEffect limits this to at least once per battle start, since it is reset in
 * OnBattleStart.
 */
using UniRx;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Ability.Passive;
using RensaNix.SyreTia.Role;

namespace RensaNix.SyreTia.Battle.Ability.Passive
{
    // 44.每当对方牌组里没有牌后，使对方于本回合中物理攻击变为最小值0，且下回合多抽1张牌
    public class Passive44 : BasePassiveAbility
    {
        private bool _hasTakeEffect;

        public override PassiveAbilityType Type => PassiveAbilityType.Passive44;

        protected override void OnBattleStart()
        {
            _hasTakeEffect = false;
            // The handler is registered here and removed in OnBattleEnd, so it only tracks the
            // enemy deck during one battle.
            Owner.Enemy.CardDeck.AddDeckChangeHandler(HandleRepositoryChange, false);
        }

        private void HandleRepositoryChange(int last, int current)
        {
            if (current == 0 && !_hasTakeEffect)
            {
                // Set before the changes so later zero counts in this battle do nothing.
                _hasTakeEffect = true;

                var atkAttr = Owner.RoleState.GetAttribute(AttributeName.Attack);
                // The amount is the attribute's MaxValue, with Modifier.Persistent as lifetime
                // under ModifierType.Round.
                var modifier = new AttributeModifier(atkAttr.MaxValue, 0f, Modifier.Persistent);
                atkAttr.AddModifier(ModifierType.Round, modifier);

                // Adds one to the owner's replenish amount, and OnBattleEnd does not change it
                // back.
                Owner.DiceSupplier.ReplenishAmount += 1;
                PlayPersistAnimation();
                CastParseEffect().ToYieldInstruction();
            }
        }

        protected override void OnBattleEnd()
        {
            Owner.Enemy.CardDeck.RemoveDeckChangeHandler(HandleRepositoryChange);
        }
    }

}
