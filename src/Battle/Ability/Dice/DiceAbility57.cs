/*
 * Fills free hand slots with copies of a random hand die of the owner's own, of a chosen loader
 * type. Castability is rolled when this die enters the hand. The cast needs a matching die and
 * room in the hand, adds copies up to the hand limit, plays the effect on the copied die and
 * refreshes the hand UI.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UniRx;
using UnityEngine;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Dice;
using RensaNix.SyreTia.Utility;

namespace RensaNix.SyreTia.Battle.Ability.Dice
{
    public class DiceAbility57 : BaseDiceAbility
    {
        private int _cardCount;
        private DiceLoaderType _loaderType;
        private float _prob;
        public override DiceAbilityType Type => DiceAbilityType.DiceAbility57;

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            // Reads the values in order: probability, copy count, loader type. The count is
            // truncated to int.
            CheckParameters(3);
            _prob = parameters[0];
            _cardCount = (int)parameters[1];
            _loaderType = (DiceLoaderType)parameters[2];
        }

        public override void OnAddHand()
        {
            // Rolled on each entry into the hand; the die is castable when ZzRandom.Value is not
            // above _prob.
            IsCastable = ZzRandom.Value <= _prob;
        }

        protected override IEnumerator CastCoroutine(Role.RoleEntity caster, Role.RoleEntity receiver)
        {
            List<DiceEntity> dices = Owner.HandDices.Where(dice => dice.LoaderType == _loaderType).ToList();
            // The cast is cancelled if no matching die exists or if CanAddHandCard rejects another
            // card.
            if (dices.Count == 0 || !Owner.CanAddHandCard())
            {
                yield return AnimateUnhighlight();
                yield break;
            }

            DiceEntity copyDice = dices[ZzRandom.Range(0, dices.Count)];
            // Limited by free slots: _cardCount 3, MaxHandDiceAmount 8 and 7 dice in hand give one
            // copy. The bound is computed once, so dice added in the loop do not shrink it.
            int copyCount = Mathf.Min(_cardCount, BattleConfig.MaxHandDiceAmount - Owner.HandDices.Count);
            for (var _ = 0; _ < copyCount; _++)
            {
                // Every copy is created from the same chosen die.
                var newDice = DiceEntity.Create(copyDice);
                Owner.AddHandDice(newDice);
            }

            Coroutine animateCast = AnimateCast();

            // The effect plays on the source die, not on the new copies.
            yield return CastParseEffect(copyDice.GetEffectRoot()).ToYieldInstruction();

            yield return Owner.UpdateHandDicesUI();
            yield return animateCast;
        }

        public override string Desc =>
            ConstructDesc(ToPercent(_prob), _cardCount, GetLoaderTypeDesc(_loaderType));

        /// <summary>
        /// other must be a DiceAbility57. The three compared values follow the order used in Desc.
        /// </summary>
        public override string CompareInfo<T>(T other, CompareType type)
        {
            var otherAbility = other as DiceAbility57;
            return ConstructDesc(ComparePercent(type, _prob, otherAbility._prob),
                CompareInt(type, _cardCount, otherAbility._cardCount),
                CompareLoaderType(type, _loaderType, otherAbility._loaderType));
        }
    }
}
