/*
 * Raises the maximum point of every dice of a chosen loader type in the receiver's hand, each
 * through its own parse effect. With no matching dice it only removes the highlight.
 */
using System.Collections;
using System.Linq;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Dice;
using RensaNix.SyreTia.Role;
using UniRx;

namespace RensaNix.SyreTia.Battle.Ability.Dice
{
    // 使敌方手牌中所有指定类型的骰子最大值+X
    public class DiceAbility44 : BaseDiceAbility
    {
        public override DiceAbilityType Type { get; } = DiceAbilityType.DiceAbility44;
        
        private DiceLoaderType _loaderType;
        private int _maxModifier;
        
        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(2);
            
            // The first parameter becomes a loader-type enum value through an int cast, so 3.0
            // maps to enum value 3; the second is the amount added to the maximum.
            _loaderType = (DiceLoaderType) (int) parameters[0];
            _maxModifier = (int) parameters[1];
        }

        public override void CheckProbabilityAfterToss()
        {
            IsCastable = true;
        }

        protected override IEnumerator CastCoroutine(RoleEntity caster, RoleEntity receiver)
        {
            // ToList takes a snapshot, so the effects below run over a fixed set of dice.
            var diceEntities = receiver.HandDices
                .Where(dice => dice.LoaderType == _loaderType)
                .ToList();

            if (diceEntities.Count > 0)
            {
                ObservableYieldInstruction<Unit> instruction = null;
                var animateCast = AnimateCast();

                foreach (var diceEntity in diceEntities)
                {
                    // Each ToYieldInstruction starts its effect at once, but the variable keeps
                    // only the last one. The coroutine therefore waits on the last dice's effect
                    // while the earlier ones already run alongside it. The change happens inside
                    // the callback, so a maximum of 6 with _maxModifier 2 becomes 8.
                    instruction = CastParseEffect(diceEntity.GetEffectRoot(), () =>
                    {
                        diceEntity.MaxPoint += _maxModifier;
                    }).ToYieldInstruction();
                }
                
                yield return instruction;
                yield return animateCast;
            }
            else
            {
                yield return AnimateUnhighlight();
            }
        }

        public override string Desc => ConstructDesc(GetLoaderTypeDesc(_loaderType), ToAbsInt(_maxModifier));
    }
}
