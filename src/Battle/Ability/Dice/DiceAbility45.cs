/*
 * Raises the minimum point of each dice in the receiver's hand whose loader type matches the
 * parameter, playing one parse effect per dice. When the hand holds none of that type, it only
 * removes the highlight.
 */
using System.Collections;
using System.Linq;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Dice;
using RensaNix.SyreTia.Role;
using UniRx;

namespace RensaNix.SyreTia.Battle.Ability.Dice
{
    // 使敌方手牌中所有指定类型的骰子最小值+X
    public class DiceAbility45 : BaseDiceAbility
    {
        public override DiceAbilityType Type { get; } = DiceAbilityType.DiceAbility45;
        
        private DiceLoaderType _loaderType;
        private int _minModifier;
        
        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(2);
            
            // The loader type comes through an int cast of the first parameter; the second
            // parameter truncates to the amount added to each minimum.
            _loaderType = (DiceLoaderType) (int) parameters[0];
            _minModifier = (int) parameters[1];
        }

        public override void CheckProbabilityAfterToss()
        {
            IsCastable = true;
        }

        protected override IEnumerator CastCoroutine(RoleEntity caster, RoleEntity receiver)
        {
            // The snapshot list fixes which dice get the effect before any callback runs.
            var diceEntities = receiver.HandDices
                .Where(dice => dice.LoaderType == _loaderType)
                .ToList();

            if (diceEntities.Count > 0)
            {
                var animateCast = AnimateCast();
                ObservableYieldInstruction<Unit> instruction = null;
                
                foreach (var diceEntity in diceEntities)
                {
                    instruction = CastParseEffect(diceEntity.GetEffectRoot(), () =>
                    {
                        diceEntity.MinPoint += _minModifier;
                    }).ToYieldInstruction();
                }
                
                // When several dice match, only the last effect is awaited here, because the
                // earlier ones were started by their own ToYieldInstruction and run in parallel.
                // Example: a minimum of 1 with _minModifier 2 becomes 3.
                yield return instruction;
                yield return animateCast;
            }
            else
            {
                yield return AnimateUnhighlight();
            }
        }

        public override string Desc => ConstructDesc(GetLoaderTypeDesc(_loaderType), ToAbsInt(_minModifier));
    }
}
