using System.Collections;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Ability.Passive;
using RensaNix.SyreTia.Role;
using com.ootii.Messages;
using UniRx;

namespace RensaNix.SyreTia.Battle.Ability.Passive
{
    /// <summary>
    /// Converts destroyed dice into attack and draws.
    /// </summary>
    public class Passive69 : BasePassiveAbility
    {
        private AbilityTarget _abilityTarget;
        private int _energyThreshold;
        private int _attack;
        private int _drawCards;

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

        public override PassiveAbilityType Type => PassiveAbilityType.Passive69;

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(4);
            _abilityTarget = (AbilityTarget) (int) parameters[0];
            _energyThreshold = (int) parameters[1];
            // The draw count comes from parameters[2] and the attack from parameters[3], which is
            // the reverse of the field declaration order.
            _drawCards = (int) parameters[2];
            _attack = (int) parameters[3];
        }

        protected override void OnActivateInBattle()
        {
            // The listener is tied to activation rather than to the whole battle, so energy is
            // only gathered while the ability is active.
            MessageDispatcher.AddListenerImmediate("DiceDestroy", HandleDiceDestroy);
        }

        protected override void OnDeactivateInBattle()
        {
            MessageDispatcher.RemoveListenerImmediate("DiceDestroy", HandleDiceDestroy);
        }
        
        protected override void InitOnBattleStart()
        {
            // Resets the counter and shows the tips counter at battle start.
            EnergyCounter = 0;
            UITipsPassiveAbility.ShowNumTips(true);
        }

        private void HandleDiceDestroy(IMessage message)
        {
            // Every "DiceDestroy" message counts; its data is not read, so the side or type of the
            // dice makes no difference.
            EnergyCounter += 1;
        }

        protected override IEnumerator OnRoundEnd()
        {
            // With a threshold of 4 and 9 energy, multiple is 2: the chosen side gets 2 × _attack
            // attack, the owner draws 2 × _drawCards, and 1 energy remains.
            int multiple = EnergyCounter / _energyThreshold;
            // Below the threshold the energy is kept for the next round and nothing plays.
            if (multiple == 0) yield break;

            var castAnimation = PlayCastAnimation();
            var yieldInstruction = CastParseEffect().ToYieldInstruction();
            EnergyCounter %= _energyThreshold;

            var target = _abilityTarget == AbilityTarget.Own ? Owner : Owner.Enemy;

            var attackAttr = target.RoleState.GetAttribute(AttributeName.Attack);

            var modifier = new AttributeModifier(_attack * multiple, 0, Modifier.Persistent);
            // Added as a persistent modifier under ModifierType.Round, stacking with earlier ones.
            attackAttr.AddModifier(ModifierType.Round, modifier);

            // Dice are always drawn for Owner, even when the attack goes to the enemy.
            yield return Owner.ReplenishDices(_drawCards * multiple, DrawCardType.Ability);

            yield return yieldInstruction;
            yield return castAnimation;
        }

        public override string Description => ConstructDesc(_energyThreshold, _drawCards, ToAbsInt(_attack));

        public override string CompareDesc(BasePassiveAbility other, BaseAbility.CompareType type)
        {
            // other is converted with as and its fields are read directly, so it must be a
            // Passive69.
            var otherAbility = other as Passive69;
            return ConstructDesc(
                CompareInt(type, _energyThreshold, otherAbility._energyThreshold),
                CompareInt(type, _drawCards, otherAbility._drawCards),
                CompareAbsInt(type, _attack, otherAbility._attack));
        }
    }
}
