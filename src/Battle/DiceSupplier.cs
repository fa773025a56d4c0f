/*
 * Counts dice tosses in a round against the smallest of a set of play limits, and stores how many
 * cards to replenish.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace RensaNix.SyreTia.Battle {
    public class DiceSupplier {
        public int ReplenishAmount { get; set; }
        private List<int> _storeMaxPlayCard;
        public int TossCounter = 0;
        private int _lastMaxToss;

        /// <summary>
        /// Init seeds int.MaxValue, so Min has a value when no other limit exists, and tossing is
        /// then unlimited.
        /// </summary>
        public int MaxPlayCard => _storeMaxPlayCard.Min();

        public DiceSupplier() {
        }

        public void Init(int drawCards) {
            ReplenishAmount = drawCards;
            _storeMaxPlayCard = new List<int>();
            AddMaxPlayCardLimit(int.MaxValue);
        }

        public void OnRoundStart() {
            TossCounter = 0;
        }

        public bool CanToss() => TossCounter < MaxPlayCard;
        public int CanTossCount() => MaxPlayCard - TossCounter;

        public void RemoveMaxPlayCardLimit(int limit) {
            // Limits are matched by value. With duplicates, Remove drops a single copy. A missing
            // value only logs an error.
            if (!_storeMaxPlayCard.Contains(limit)) {
                Debug.LogError("Can't find MaxPlayCard:" + limit);
            }

            _storeMaxPlayCard.Remove(limit);
        }

        public void AddMaxPlayCardLimit(int limit) {
            _storeMaxPlayCard.Add(limit);
        }
    }
}
