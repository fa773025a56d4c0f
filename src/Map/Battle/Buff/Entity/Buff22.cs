/*
 * At turn end, if the owner's card deck is empty, a roll is made against a probability. On success
 * the deck adds a number of random cards, and the coroutine then waits 0.5 seconds. Merged copies
 * sum only their probabilities; the card count stays this instance's own.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using RensaNix.SyreTia.Utility;

namespace RensaNix.SyreTia.Map.Battle.Buff.Entity
{
    // 回合结束时若卡片已抽干，概率 [%i.2] 重新抽 [i] 张卡
    public class Buff22 : BaseBuffEntity
    {
        private float _prob;
        private int _cardCount;

        public override BuffVariety Variety => BuffVariety.Buff22;

        public override bool CanMerge => true;

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(2);
            _prob = parameters[0];
            _cardCount = (int)parameters[1];
        }

        public override void Merge(BaseBuffEntity other)
        {
            CheckMerge(other);
            _prob += (other as Buff22)._prob;
        }

        public override void Unmerge(BaseBuffEntity other)
        {
            CheckMerge(other);
            _prob -= (other as Buff22)._prob;
        }

        protected override IEnumerator OnTurnEnd()
        {
            // The && short-circuits, so no random roll is taken while the deck still holds cards.
            if (OwnerEntity.CardDeck.Count() == 0 && ZzRandom.Value <= _prob)
            {
                TriggerEffect();
                OwnerEntity.CardDeck.RandomAddCard(_cardCount, true);
                yield return new WaitForSeconds(0.5f);
            }
        }

        public override bool IsReachMaxAmount(List<BaseBuffEntity> entities)
        {
            var prob = entities.Cast<Buff22>().Sum(buff => buff._prob);
            // A summed probability of 1 or more, such as 0.5 plus 0.5, marks the buff as at its
            // maximum amount.
            return prob >= 1f;
        }

        public override string Description => ConstructDescription(_prob.ToAbsPercent(), _cardCount.ToAbs());

        public override string CombineDesc(List<BaseBuffEntity> entities)
        {
            var prob = entities.Cast<Buff22>().Sum(buff => buff._prob);
            // As in Description, the card count comes from this instance alone.
            return ConstructDescription(prob.ToAbsPercent(), _cardCount.ToAbs());
        }
    }
}
