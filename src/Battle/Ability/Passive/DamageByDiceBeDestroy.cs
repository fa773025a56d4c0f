/*
 * Reacts to dice being destroyed during battle. It listens for the "DiceDestroy" message only
 * while effective and in battle, through the in-battle activation hooks, and for each matching
 * message it queues an effect that applies its HP value to the owner or the enemy. The effect is
 * queued on the coroutine task manager because the handler itself returns nothing and cannot wait.
 */
using System;
using com.ootii.Messages;
using UniRx;
using UnityEngine;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Ability.Passive;
using RensaNix.SyreTia.Dice;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.Role;

namespace RensaNix.SyreTia.Battle.Ability.Passive
{
    public class DamageByDiceBeDestroy : BasePassiveAbility
    {
        public override PassiveAbilityType Type => PassiveAbilityType.DamageByDiceBeDestroy;
        private AbilityTarget _target;
        private int _cardSide;

        private int _hp;

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(3);
            // Parameter 0 is the target, 1 the side filter and 2 the HP amount, which is passed
            // unchanged to CastPhysicalEffect while the description shows its absolute value.
            _target = (AbilityTarget) (int) parameters[0];
            _cardSide = (int) parameters[1];
            _hp = (int) parameters[2];
        }

        protected override void OnActivateInBattle()
        {
            MessageDispatcher.AddListenerImmediate("DiceDestroy", HandleEvent);
        }

        protected override void OnDeactivateInBattle()
        {
            MessageDispatcher.RemoveListenerImmediate("DiceDestroy", HandleEvent);
        }

        private void HandleEvent(IMessage message)
        {
            var roleEntity = (RoleEntity) message.Sender;
            // Side 1 ignores the owner's dice and side 0 ignores the enemy's; any other value
            // reacts to both.
            if (_cardSide == 1 && roleEntity == Owner)
            {
                return;
            }

            if (_cardSide == 0 && roleEntity == Owner.Enemy)
            {
                return;
            }

            //效果立即触发
            PlayCastAnimation();

            var task = CastParseEffect(null, () =>
            {
                switch (_target)
                {
                    case AbilityTarget.Owner:
                        Owner.CastPhysicalEffect(Owner, _hp);
                        break;
                    case AbilityTarget.Enemy:
                        Owner.CastPhysicalEffect(Owner.Enemy, _hp);
                        break;
                    // An unexpected target throws inside the effect callback when it runs, not
                    // while parameters are parsed.
                    default: throw new ArgumentOutOfRangeException();
                }
            })
            .ToYieldInstruction();

            Debug.Log("Passive 38 Add Task");
            var taskManager = GameManagerEntry.GetManager<CoroutineTaskManager>();
            taskManager.AddTask(task);
        }

        public override string Description => ConstructDesc(ToAbsInt(_hp));

        public override string CompareDesc(BasePassiveAbility other, CompareType type)
        {
            var damage = (DamageByDiceBeDestroy) other;
            return ConstructDesc(CompareAbsInt(type, _hp, damage._hp));
        }
    }
}
