/*
 * Counts played dice of a configured loader type through "PlayCard" messages, listening from
 * battle start to battle end, and shows the count in the tips counter. When the count reaches
 * _energyThreshold, it raises MaxPoint by _point on every dice in the chosen side's hand, plays a
 * parse effect on each of them and plays the cast animation. The handler runs synchronously inside
 * the message callback, so nothing here waits for those effects.
 */
using System;
using RensaNix.SyreTia.Ability.Passive;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Dice;
using RensaNix.SyreTia.Role;
using UniRx;
using com.ootii.Messages;


namespace RensaNix.SyreTia.Battle.Ability.Passive
{
    public class Passive66 : BasePassiveAbility
    {
        private AbilityTarget _target;
        private DiceLoaderType _loaderType;
        private int _energyThreshold;
        private int _point;

        private int _energyCounter;

        private int EnergyCounter
        {
            set
            {
                _energyCounter = value;
                UITipsPassiveAbility.SetNumTips(_energyCounter);
            }
            get { return _energyCounter; }
        }

        public override PassiveAbilityType Type => PassiveAbilityType.Passive66;

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(4);
            _target = (AbilityTarget) (int) parameters[0];
            _loaderType = (DiceLoaderType) (int) parameters[1];
            _energyThreshold = (int) parameters[2];
            _point = (int) parameters[3];
        }

        protected override void OnBattleStart()
        {
            // The counter is reset to zero for each battle before the listener is added.
            EnergyCounter = 0;
            UITipsPassiveAbility.ShowNumTips(true);
            MessageDispatcher.AddListenerImmediate("PlayCard", HandlePlayCard);
        }

        protected override void OnBattleEnd()
        {
            MessageDispatcher.RemoveListenerImmediate("PlayCard", HandlePlayCard);
        }

        private void HandlePlayCard(IMessage message)
        {
            // The message data is cast straight to DiceEntity.
            var card = (DiceEntity) message.Data;
            // Dice of other loader types leave the counter unchanged.
            if (card.LoaderType == _loaderType)
            {
                EnergyCounter += 1;
                if (EnergyCounter >= _energyThreshold)
                {
                    var multiple = EnergyCounter / _energyCounter;
                    EnergyCounter %= _energyCounter;

                    // AbilityTarget.Own picks the owner and any other value picks the enemy.
                    var target = _target == AbilityTarget.Own ? Owner : Owner.Enemy;
                    ObservableYieldInstruction<Unit> yieldInstruction = null;
                    // Only dice in the target's hand at this moment are changed; dice drawn later
                    // keep their MaxPoint.
                    foreach (var dice in target.HandDices)
                    {
                        dice.MaxPoint += _point;
                        yieldInstruction = CastParseEffect(dice.GetEffectRoot()).ToYieldInstruction();
                    }

                    PlayCastAnimation();
                }
            }
        }

        public override string Description => ConstructDesc(
            GetLoaderTypeDesc(_loaderType),
            _energyThreshold, ToAbsInt(_point));
    }
}
