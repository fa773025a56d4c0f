/*
 * Holds a card's point range, amount and bound ability for battle, turns the raw range into
 * effective values of at least 1 for display, and copies its raw state into a CardPointData
 * record.
 */
using RensaNix.SyreTia.Data.Base;
using RensaNix.SyreTia.Dice;
using UnityEngine;

namespace RensaNix.SyreTia.Battle {
    public class CardPointEntity {
        private int _amount;
        public int BindAbility;

        public DiceLoaderType LoaderType;
        private int _max;
        private int _min;

        public CardPointEntity( DiceLoaderType loaderType, int max, int min, int amount, int bindAbility) {
            _amount = amount;
            BindAbility = bindAbility;
            LoaderType = loaderType;
            _max = max;
            _min = min;
        }

        public int Amount {
            get => _amount;
            // A negative value is stored as 0, so setting -3 gives 0. The constructor writes
            // _amount directly and skips this floor.
            set => _amount = value < 0 ? 0 : value;
        }

        public int EffectMax {
            // A max of 0 or below becomes 1, and a max of 6 stays 6.
            get => Mathf.Clamp(_max, 1, int.MaxValue);    
        }

        public int MaxValue {
            get => _max;
            set {
                // The setter only logs a warning when the new max is below the min. The value is
                // still stored, so callers must keep max >= min themselves.
                if (value < _min) {
                    Debug.LogWarning("Max is less than Min");
                }

                _max = value;
            }
        }

        public int EffectMin {
            // The min is clamped between 1 and EffectMax. With min 0 and max 6 this gives 1, and
            // with min 9 and max 6 it gives 6.
            get => Mathf.Clamp(_min, 1, EffectMax);    
        }
        

        public int MinValue {
            get => _min;
            set {
                if (value > _max) {
                    Debug.Log("Min is more than Max");
                }

                if (value <= 0) {
                    Debug.Log("Min <= 0, check");
                }

                _min = value;
            }
        }

        public string GetRangeDesc() {
            return string.Format("{0}\n\n\n{1}", EffectMin, EffectMax);
        }

        /// <summary>
        /// The record gets the raw MaxValue and MinValue, not the clamped effective values.
        /// </summary>
        public CardPointData ToCardPointData() {
            CardPointData data = new CardPointData();
            data.LoaderType = LoaderType;
            data.MaxPoint = MaxValue;
            data.MinPoint = MinValue;
            data.Amount = Amount;
            data.BindAbility = BindAbility;
            return data;

        }
    }
}
