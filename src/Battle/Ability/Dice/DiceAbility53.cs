/*
 * At turn end, while on the site, it strips the abilities from up to a set number of non-normal
 * dice of a chosen loader type in the enemy's hand by giving each the enemy's Normal ability. The
 * IsCastable flag set after the toss lets this run once per toss. Each change also refreshes the
 * enemy's hand UI.
 */
using System.Collections;
using System.Linq;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Dice;
using RensaNix.SyreTia.Role;
using UniRx;

namespace RensaNix.SyreTia.Battle.Ability.Dice
{
    // 回合结束时，使敌方手牌中X张【Y】类骰子的效果消失
    public class DiceAbility53 : BaseDiceAbility
    {
        public override DiceAbilityType Type { get; } = DiceAbilityType.DiceAbility53;

        private DiceLoaderType _loaderType;
        private int _cardCount;
        
        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(2);

            // The parameter order is the reverse of the hand-buff abilities: the count comes
            // first, then the loader type.
            _cardCount = (int) parameters[0];
            _loaderType = (DiceLoaderType) (int) parameters[1];
        }

        public override void CheckProbabilityAfterToss()
        {
            IsCastable = true;
        }
        
        public override IEnumerator OnTurnEndInSite()
        {
            // The flag is cleared right away, so a second turn-end call does nothing until the
            // next toss sets it again.
            if (!IsCastable) yield break;
            IsCastable = false;
            
            // Normal dice are left out because they have no effect to remove. Take keeps the first
            // matches in hand order, so a count of 2 with three matches leaves the third
            // untouched.
            var handDices = Owner.Enemy.HandDices
                .Where(dice => dice.Type != DiceType.Normal && dice.LoaderType == _loaderType)
                .Take(_cardCount)
                .ToList();

            if (handDices.Count > 0)
            {
                var animateCast = AnimateCast();
                // First throws InvalidOperationException if the enemy's abilities include no
                // Normal one.
                var normalAbility = Owner.Enemy.RoleState.DiceAbilities
                    .First(dice => dice.Type == DiceAbilityType.Normal);
                ObservableYieldInstruction<Unit> instruction = null;
                    
                foreach (var diceEntity in handDices)
                {
                    instruction = CastParseEffect(diceEntity.GetEffectRoot(), () =>
                    {
                        diceEntity.ChangeAbility(normalAbility);
                        // The hand UI is refreshed inside each callback, so it updates once per
                        // changed dice.
                        Owner.Enemy.UpdateHandDicesUI(true, true);
                    }).ToYieldInstruction();
                }

                // Only the last instruction is awaited; the earlier effects were already started
                // by ToYieldInstruction.
                yield return instruction;

                yield return animateCast;
            }
            else
            {
                yield return AnimateUnhighlight();
            }
        }

        public override string Desc => ConstructDesc(
            ToAbsInt(_cardCount),
            GetLoaderTypeDesc(_loaderType)
        );

        public override string CompareInfo<T>(T other, CompareType type)
        {
            // The other ability must be a DiceAbility53; otherwise the as-cast gives null, and the
            // field reads throw.
            var ability = other as DiceAbility53;
            return ConstructDesc(
                CompareAbsInt(type, _cardCount, ability._cardCount),
                CompareLoaderType(type, _loaderType, ability._loaderType)
            );
        }
    }
}
