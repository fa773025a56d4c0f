/*
 * This counts cards of one loader type played between battle start and battle end. When the count
 * reaches a threshold, it adds a persistent attack modifier to the owner or the enemy. The count
 * is kept in EnergyCounter, whose setter keeps the passive's tip number up to date. It is driven
 * by the "PlayCard" message, whose data is cast to a DiceEntity.
 */
using com.ootii.Messages;
using UniRx;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Ability.Passive;
using RensaNix.SyreTia.Dice;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.Role;
using RensaNix.SyreTia.UI;

namespace RensaNix.SyreTia.Battle.Ability.Passive
{
    public class Passive64 : BasePassiveAbility
    {
        private AbilityTarget _target;
        private DiceLoaderType _loaderType;
        private int _energyThreshold;
        private int _attack;

        private int _energyCounter;

        public override PassiveAbilityType Type => PassiveAbilityType.Passive64;

        /// <summary>
        /// All writes go through this property so that the tip number always shows the current
        /// count.
        /// </summary>
        private int EnergyCounter
        {
            get => _energyCounter;
            set
            {
                _energyCounter = value;
                UITipsPassiveAbility.SetNumTips(_energyCounter);
            }
        }

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(4);
            _target = (AbilityTarget)(int)parameters[0];
            _loaderType = (DiceLoaderType)(int)parameters[1];
            _energyThreshold = (int)parameters[2];
            _attack = (int)parameters[3];
        }

        protected override void OnBattleStart()
        {
            EnergyCounter = 0;
            UITipsPassiveAbility.ShowNumTips(true);
            // This is paired with the removal in OnBattleEnd, which must use the same handler to
            // detach it.
            MessageDispatcher.AddListenerImmediate("PlayCard", HandlePlayCard);
        }

        protected override void OnBattleEnd()
        {
            MessageDispatcher.RemoveListenerImmediate("PlayCard", HandlePlayCard);
        }

        private void HandlePlayCard(IMessage message)
        {
            // This is a direct cast, so message data of any other type throws
            // InvalidCastException.
            var diceEntity = (DiceEntity)message.Data;
            if (diceEntity.LoaderType == _loaderType)
            {
                EnergyCounter += 1;

                if (EnergyCounter >= _energyThreshold)
                {
                    var mul = EnergyCounter / _energyCounter;

                    EnergyCounter %= _energyCounter;

                    // Any target value other than Owner selects the enemy.
                    var roleTarget = _target == AbilityTarget.Owner ? Owner : Owner.Enemy;

                    var attribute = roleTarget.RoleState.GetAttribute(AttributeName.Attack);
                    var modifier = new AttributeModifier(_attack * mul, 0, Modifier.Persistent);
                    attribute.AddModifier(ModifierType.Round, modifier);

                    // The animation and the effect are started without waiting, because this
                    // handler is not a coroutine.
                    PlayCastAnimation();
                    
                    CastParseEffect().ToYieldInstruction();
                }
            }
        }

        public override string Description => ConstructDesc(GetLoaderTypeDesc(_loaderType), _energyThreshold,
            ToAbsInt(_attack));
    }
}
