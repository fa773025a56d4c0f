/*
 * Turn-end passive that draws dice for the owner whenever more dice are on its site than a
 * configured threshold. There is no random roll: the count check alone decides.
 */
using UniRx;
using System.Collections;
using UnityEngine;
using RensaNix.SyreTia.Battle;
using RensaNix.SyreTia.Ability.Passive;

namespace RensaNix.SyreTia.Ability.Passive
{
    public class Sadist : BasePassiveAbility
    {
        private int _threshold;
        private int _diceCount;

        public override PassiveAbilityType Type { get; } = PassiveAbilityType.Sadist;

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);

            CheckParameters(2);
            _threshold = (int)parameters[0];
            _diceCount = (int)parameters[1];
        }

        protected override IEnumerator OnTurnEnd()
        {
            // Strictly greater: with a threshold of 2, three or more site dice are needed.
            if (Owner.SiteDices.Count > _threshold)
            {
                // The animation is started and not awaited. Only the replenish and the parse
                // effect hold up the end of the turn.
                PlayCastAnimation();

                var parseEffect = CastParseEffect().ToYieldInstruction();

                yield return Owner.ReplenishDices(_diceCount, DrawCardType.Ability);

                yield return parseEffect;
            }
        }

        public override string Description => ConstructDesc(_threshold, _diceCount);

        public override string CompareDesc(BasePassiveAbility other, BaseAbility.CompareType type)
        {
            Sadist otherAbility = (Sadist)other;

            return ConstructDesc(CompareInt(type, _threshold, otherAbility._threshold), 
                CompareInt(type, _diceCount, otherAbility._diceCount));
        }
    }
}
