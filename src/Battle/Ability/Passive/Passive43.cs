/*
 * At the owner's turn end, when the enemy deck is not empty, starts the cast animation and effect
 * and discards the configured number of enemy cards at random. It then waits half a second and
 * waits for both animations.
 */
using System.Collections;
using UnityEngine;
using UniRx;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Ability.Passive;

namespace RensaNix.SyreTia.Battle.Ability.Passive
{
    // 43.回合结束时，随机弃X张对手卡牌。
    // 参数1 -> 对手卡牌类型 X 数量
    // 例子：1
    public class Passive43 : BasePassiveAbility
    {
        private int _diceCount;

        public override PassiveAbilityType Type => PassiveAbilityType.Passive43;

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(1);
            // Truncated from the parameter, so 1.9 discards 1.
            _diceCount = (int)parameters[0];
        }

        protected override IEnumerator OnTurnEnd()
        {
            // Only an empty deck skips the step, so a deck with fewer cards than _diceCount still
            // runs the discard.
            if (Owner.Enemy.CardDeck.Count() > 0)
            {
                var  castAnimation =  PlayCastAnimation();
                // ToYieldInstruction subscribes now, so the effect plays during the discard and
                // the later yield only blocks until it ends.
                var castParseEffect = CastParseEffect().ToYieldInstruction();
                Enemy.CardDeck.RandomDiscard(_diceCount);
                // The pause comes before both awaits, so the step lasts at least half a second.
                yield return new WaitForSeconds(0.5f);
                yield return castAnimation;
                yield return castParseEffect;
            }
        }

        #region 文本模板

        public override string Description => ConstructDesc(
                                                            _diceCount);

        public override string CompareDesc(BasePassiveAbility other, CompareType type)
        {
            var o = (Passive43)other;
            return ConstructDesc(
                                 CompareInt(type, _diceCount, o._diceCount));
        }

        #endregion
    }

}
