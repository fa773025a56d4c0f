/*
 * After points are compared, punishes each side whose total point exceeds a threshold. That side
 * loses up to a set number of hand dice, chosen at random when it has enough, and its attack is
 * lowered for the current round by half its value. The owner's side is processed before the
 * enemy's.
 */
namespace RensaNix.SyreTia.Battle.Ability.Passive
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using UniRx;
    using RensaNix.SyreTia.Ability;
    using RensaNix.SyreTia.Ability.Passive;
    using RensaNix.SyreTia.Battle.Utility;
    using RensaNix.SyreTia.Dice;
    using RensaNix.SyreTia.Role;

    public class Passive54 : BasePassiveAbility
    {
        private int _pointThreshold;
        private int _cardCount;

        public override PassiveAbilityType Type => PassiveAbilityType.Passive54;

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(2);
            _pointThreshold = (int)parameters[0];
            _cardCount = (int)parameters[1];
        }

        protected override void OnBattleStart()
        {
            UITipsPassiveAbility.SetNumTips(_pointThreshold);
            UITipsPassiveAbility.ShowNumTips();
        }

        protected override IEnumerator AfterComparePoint()
        {
            if (Owner.TotalPoint > _pointThreshold || Owner.Enemy.TotalPoint > _pointThreshold)
            {
                // The cast animation plays once even when both sides qualify, and it is not
                // awaited.
                PlayCastAnimation();
            }
            if (Owner.TotalPoint > _pointThreshold)
            {
                yield return ExecuteAction(Owner);
            }
            if (Owner.Enemy.TotalPoint > _pointThreshold)
            {
                yield return ExecuteAction(Owner.Enemy);
            }
        }

        private IEnumerator ExecuteAction(RoleEntity roleEntity)
        {
            var removeEntities = new List<DiceEntity>();
            // A hand smaller than _cardCount loses every dice. When the hand equals _cardCount,
            // the scramble path still takes them all.
            if (roleEntity.HandDices.Count < _cardCount)
            {
                // AddRange copies the references into a separate list, so the removals below do
                // not change the collection being iterated.
                removeEntities.AddRange(roleEntity.HandDices);
            }
            else
            {
                var scramble = RandomUtility.Scramble(roleEntity.HandDices);
                removeEntities.AddRange(scramble.Take(_cardCount));
            }

            // The coroutine waits only on the last effect started. With an empty hand this stays
            // null, and the yield returns null.
            ObservableYieldInstruction<Unit> yieldInstruction = null;
            foreach (var entity in removeEntities)
            {
                yieldInstruction = CastParseEffect(entity.GetEffectRoot()).ToYieldInstruction();
            }
            yield return yieldInstruction;

            removeEntities.ForEach(entity =>
            {
                roleEntity.RemoveHandDice(entity, DiceEntity.DiceConsumeType.Destroy);
            });

            var attack = roleEntity.RoleState.GetAttribute(AttributeName.Attack);
            // The modifier's first argument is minus half the current attack; for example, attack
            // 10 gives -5, applied for the current round.
            var modifier = new AttributeModifier(-(roleEntity.RoleState.Attack / 2), 0f, Modifier.CurrentRound);
            attack.AddModifier(ModifierType.Round, modifier);

            // The hand UI is refreshed after the dice are destroyed and the attack modifier is
            // added.
            yield return roleEntity.UpdateHandDicesUI(true, true);
        }

        public override string Description => ConstructDesc(_pointThreshold, ToAbsInt(_cardCount));
    }
}
