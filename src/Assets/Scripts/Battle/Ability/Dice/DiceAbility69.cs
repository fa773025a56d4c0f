/*
 * When the die carrying this ability is destroyed, each die in the chosen target's hand gets its
 * MaxPoint raised by _point. An effect also plays on each of those dice. Any other consume type
 * does nothing.
 */
using UniRx;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Dice;

namespace RensaNix.SyreTia.Assets.Scripts.Battle.Ability.Dice
{
    public class DiceAbility69 : BaseDiceAbility
    {
        private AbilityTarget _target;

        private int _point;

        public override DiceAbilityType Type { get { return DiceAbilityType.DiceAbility69; } }


        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(2);
            // The first parameter is cast to int and then to the AbilityTarget enum.
            _target = (AbilityTarget)(int)parameters[0];
            _point = (int)parameters[1];
        }

        public override void AfterDiceConsume(DiceEntity.DiceConsumeType type)
        {
            if (type == DiceEntity.DiceConsumeType.Destroy)
            {
                var target = GetAbilityTarget(_target);

                foreach (var dice in target.HandDices)
                {
                    // The effect is started per die without waiting, since this method is not a
                    // coroutine.
                    CastParseEffect(dice.GetEffectRoot()).ToYieldInstruction();
                    // A die with MaxPoint 6 and a _point of 2 ends with MaxPoint 8.
                    dice.MaxPoint += _point;
                }
            }
        }

        public override string Desc => ConstructDesc(ToAbsInt(_point));
    }
}
