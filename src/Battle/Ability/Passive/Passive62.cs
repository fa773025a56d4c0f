/*
 * While active in battle, this listens for the "DiceDestroy" message. On each message it raises
 * the max point of the owner's or the enemy's hand dice of one loader type by a fixed amount. The
 * listener is added on activation and removed on deactivation with the same handler, so it only
 * reacts between those two calls.
 */
using System;
using System.Linq;
using com.ootii.Messages;
using Sirenix.Utilities;
using UniRx;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Ability.Passive;
using RensaNix.SyreTia.Dice;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.Role;

namespace RensaNix.SyreTia.Battle.Ability.Passive
{
    public class Passive62 : BasePassiveAbility
    {
        private AbilityTarget _target;
        private DiceLoaderType _loaderType;
        private int _point;

        public override PassiveAbilityType Type => PassiveAbilityType.Passive62;

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(3);
            _target = (AbilityTarget)(int)parameters[0];
            _loaderType = (DiceLoaderType)(int)parameters[1];
            _point = (int)parameters[2];
        }

        protected override void OnActivateInBattle()
        {
            MessageDispatcher.AddListenerImmediate("DiceDestroy", HandleDiceDestroy);
        }
        
        protected override void OnDeactivateInBattle()
        {
            MessageDispatcher.RemoveListenerImmediate("DiceDestroy", HandleDiceDestroy);
        }

        private void HandleDiceDestroy(com.ootii.Messages.IMessage message)
        {
            // The message content is not read, so any destroyed die triggers this, whichever side
            // it belonged to.
            switch (_target)
            {
                case AbilityTarget.Owner:
                    ChangePoint(Owner);
                    break;
                case AbilityTarget.Enemy:
                    ChangePoint(Owner.Enemy);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        private void ChangePoint(RoleEntity role)
        {
            // The animation plays even when the target has no dice of this loader type.
            PlayCastAnimation();

            role.HandDices.Where(dice => dice.LoaderType == _loaderType).ForEach(
                dice =>
                {
                    dice.MaxPoint += _point;
                    // The effect is started but not awaited, because this handler runs
                    // synchronously.
                    CastParseEffect(dice.GetEffectRoot()).ToYieldInstruction();
                });
        }
        
        public override string Description => ConstructDesc(DiceLoaderDesc.GetDesc(_loaderType), ToAbsInt(_point));
    }
}
