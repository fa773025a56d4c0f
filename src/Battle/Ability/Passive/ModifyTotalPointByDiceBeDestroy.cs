/*
 * Raises the owner's total point for the current round each time a "DiceDestroy" message is
 * dispatched. The listener is registered on the global MessageDispatcher only while the ability is
 * active in battle. Each message queues a parse effect with CoroutineTaskManager. Its callback
 * adds a one-round modifier to TotalPointPlusMinus and refreshes the displayed total.
 */
using com.ootii.Messages;
using UniRx;
using UnityEngine;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Ability.Passive;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.Role;

namespace RensaNix.SyreTia.Battle.Ability.Passive
{
    /// <summary>
    /// 机关布：机关破坏后点数+X ・・・・・・・・・・・・・・・・・・・・・・・・・・・・・・・・・ 序号：41
    /// </summary>
    public class ModifyTotalPointByDiceBeDestroy : BasePassiveAbility
    {
        /// <summary>
        /// Points added for each destroy message. The first parameter is truncated to an int.
        /// </summary>
        private int _point;

        public override PassiveAbilityType Type => PassiveAbilityType.ModifyTotalPointByDiceBeDestroy;

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);

            CheckParameters(1);

            _point = (int) parameters[0];
        }

        protected override void OnActivateInBattle()
        {
            // The registration is global, so it must be removed in OnDeactivateInBattle with the
            // same handler.
            MessageDispatcher.AddListenerImmediate("DiceDestroy", HandleEvent);
        }

        protected override void OnDeactivateInBattle()
        {
            MessageDispatcher.RemoveListenerImmediate("DiceDestroy", HandleEvent);
        }

        /// <summary>
        /// The message content is not read, so every DiceDestroy message adds the bonus, whichever
        /// dice were destroyed.
        /// </summary>
        private void HandleEvent(IMessage message)
        {
            var task = CastParseEffect(
                null,
                () =>
                {
                    var attribute = Owner.RoleState.GetAttribute(AttributeName.TotalPointPlusMinus);
                    // A new CurrentRound modifier is added for each message, so the bonuses stack
                    // within a round. Two destroys with a value of 3 give +6.
                    var modifier  = new AttributeModifier(_point, 0, Modifier.CurrentRound);
                    attribute.AddModifier(ModifierType.Round, modifier);

                    Owner.UIForm.AnimateUpdateTotalPoint();
                }).ToYieldInstruction();
            Debug.Log("Passive 41 Add Task");

            var manager = GameManagerEntry.GetManager<CoroutineTaskManager>();
            // The effect is queued with the manager rather than yielded, because the message
            // handler runs synchronously.
            manager.AddTask(task);
        }

        public override string Description => ConstructDesc(ToAbsInt(_point));

        public override string CompareDesc(BasePassiveAbility other, BaseAbility.CompareType type)
        {
            var ability = other as ModifyTotalPointByDiceBeDestroy;
            return ConstructDesc(CompareAbsInt(type, _point, ability._point));
        }
    }
}
