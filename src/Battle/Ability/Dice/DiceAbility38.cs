/*
 * Picks a random enemy hand card and scales its maximum point by (1 + _percent). If the new
 * maximum exceeds _pointThreshold, it destroys that card and has the caster deal _damage physical
 * damage to the receiver. With an empty enemy hand it only unhighlights.
 */
using System.Collections;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Dice;
using RensaNix.SyreTia.Role;
using RensaNix.SyreTia.Utility;

namespace RensaNix.SyreTia.Battle.Ability.Dice
{
    /// <summary>
    /// 狂鼠
    /// 随机选取敌方1张手牌，骰子点数上限 * (1 + x%)，
    /// 若骰子点数上限>n，则消灭该骰子，并对敌方造成y点物理攻击伤害。
    /// 
    /// 实现
    /// - 随机选取敌方骰子
    /// - 改变骰子最大值
    /// - 判断最大值是否满足
    /// - 满足则销毁，我方造成伤害
    /// </summary>
    public class DiceAbility38 : BaseDiceAbility
    {
        public override DiceAbilityType Type => DiceAbilityType.DiceAbility38;

        private float _percent;
        private int _pointThreshold;
        private int _damage;

        public override void CheckProbabilityAfterToss()
        {
            // Always armed. The empty-hand check happens in CastCoroutine.
            IsCastable = true;
        }

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(3);

            _percent = parameters[0];
            _pointThreshold = (int)parameters[1];
            _damage = (int)parameters[2];
        }

        protected override IEnumerator CastCoroutine(RoleEntity caster, RoleEntity receiver)
        {
            if (receiver.HandDices.Count == 0)
            {
                yield return AnimateUnhighlight();
                yield break;
            }

            var animateCast = AnimateCast();

            // The index is drawn from ZzRandom.Range over 0 to the hand count.
            var card = receiver.HandDices[ZzRandom.Range(0, receiver.HandDices.Count)];

            // The new maximum is truncated: 6 with _percent 0.5 becomes 9, and 6 with 0.2 becomes
            // 7.
            yield return CastParseEffect(card.GetEffectRoot(),
                    () => card.MaxPoint = (int)(card.MaxPoint * (1.0f + _percent)));

            // Checked after the effect has applied the change. With a threshold of 8, a maximum of
            // 9 destroys the card.
            if (card.MaxPoint > _pointThreshold)
            {
                receiver.RemoveHandDice(card, DiceEntity.DiceConsumeType.Destroy);

                caster.CastPhysicalEffect(receiver, _damage);

                // The hand UI is rebuilt only when a card was removed.
                yield return receiver.UpdateHandDicesUI();
            }

            yield return animateCast;
        }

        /// <summary>
        /// The percent uses the signed ToPercent, while the damage is shown as an absolute value.
        /// </summary>
        public override string Desc => ConstructDesc(ToPercent(_percent), _pointThreshold, _damage.ToAbs());
    }
}
