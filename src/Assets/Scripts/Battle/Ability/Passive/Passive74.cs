/*
 * Counts how many played dice have a chosen loader type during a battle and, at each round end,
 * turns every full block of that count into an attack modifier and extra dice. OnBattleStart
 * resets the counter and registers a PlayCard listener, which raises the counter. OnBattleEnd
 * removes the listener, and OnRoundEnd cuts the counter back to its remainder. Every change to the
 * counter is mirrored to the number tip through the EnergyCounter property.
 */
using System.Collections;
using com.ootii.Messages;
using UniRx;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Ability.Passive;
using RensaNix.SyreTia.Battle;
using RensaNix.SyreTia.Dice;
using RensaNix.SyreTia.Role;

namespace RensaNix.SyreTia.Assets.Scripts.Battle.Ability.Passive
{
    public class Passive74 : BasePassiveAbility
    {
        private AbilityTarget _target;
        private DiceLoaderType _loaderType;
        private int _energyThreshold;
        private int _drawCards;
        private int _attack;
        /// <summary>
        /// Number of matching dice played and not yet spent; it is written only through
        /// EnergyCounter so the number tip stays in step.
        /// </summary>
        private int _energyCounter;

        public override PassiveAbilityType Type => PassiveAbilityType.Passive74;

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
            // Parameter order is target, loader type, threshold, dice to draw, attack; the int
            // casts truncate any fractional values.
            CheckParameters(5);
            _target = (AbilityTarget) parameters[0];
            _loaderType = (DiceLoaderType) parameters[1];
            _energyThreshold = (int) parameters[2];
            _drawCards = (int) parameters[3];
            _attack = (int) parameters[4];
        }

        protected override void OnBattleStart()
        {
            EnergyCounter = 0;
            UITipsPassiveAbility.ShowNumTips();
            MessageDispatcher.AddListenerImmediate("PlayCard", HandlePlayCard);
        }

        protected override void OnBattleEnd()
        {
            MessageDispatcher.RemoveListenerImmediate("PlayCard", HandlePlayCard);
        }

        private void HandlePlayCard(com.ootii.Messages.IMessage message)
        {
            // The payload is cast straight to DiceEntity, so every PlayCard message is expected to
            // carry one.
            var diceEntity = (DiceEntity) message.Data;
            if (diceEntity.LoaderType == _loaderType) EnergyCounter += 1;
        }

        protected override IEnumerator OnRoundEnd()
        {
            // Integer division gives how many full thresholds were reached: with a threshold of 3
            // and a counter of 7, multiple is 2, and the counter keeps 1 after the modulo below.
            var multiple = EnergyCounter / _energyThreshold;
            if (multiple == 0) yield break;
            var castAnimation = PlayCastAnimation();
            // The animation and effect start before the modifier and the draw are applied, and
            // they are only awaited at the end, so they play alongside those steps.
            var yieldInstruction = CastParseEffect().ToYieldInstruction();
            EnergyCounter %= _energyThreshold;
            var target = _target == AbilityTarget.Self ? Owner : Owner.Enemy;
            var attackAttr = target.RoleState.GetAttribute(AttributeName.Attack);
            // The flat amount scales with the block count: _attack 2 and multiple 2 give 4.
            var modifier =
                new AttributeModifier(_attack * multiple,
                    0,
                    Modifier.Persistent);
            attackAttr.AddModifier(ModifierType.Round, modifier);
            // Dice drawn also scale with the block count: _drawCards 1 and multiple 2 draw two.
            yield return Owner.ReplenishDices(_drawCards * multiple, DrawCardType.Ability);
            yield return yieldInstruction;
            yield return castAnimation;
        }

        public override string Description => ConstructDesc(GetLoaderTypeDesc(_loaderType), _energyThreshold,
            _drawCards, ToAbsInt(_attack));
    }
}
