/*
 * Index helpers that scan a dice list by MaxPoint and return a position, or -1 when the list is
 * empty or nothing matches.
 */
using System.Collections.Generic;
using RensaNix.SyreTia.Dice;

namespace RensaNix.SyreTia.Battle.AI
{
    public static class AIHelper
    {
        /// <summary>
        /// Returns the first index holding the highest MaxPoint; the strict &gt; keeps the earliest
        /// on ties, e.g. MaxPoints [3, 6, 6] give 1, and an empty list gives -1.
        /// </summary>
        public static int GetMaxPointCardIndex(List<DiceEntity> cards)
        {
            if (cards.Count == 0)
            {
                return -1;
            }
            int index = 0;
            for (int i = 0; i < cards.Count; i++)
            {
                if (cards[i].MaxPoint > cards[index].MaxPoint)
                {
                    index = i;
                }
            }
            return index;
        }

        /// <summary>
        /// Also compares MaxPoint, returning the first index of the lowest value, e.g. [4, 2, 2]
        /// gives 1.
        /// </summary>
        public static int GetMinPointCardIndex(List<DiceEntity> cards)
        {
            if (cards.Count == 0)
            {
                return -1;
            }
            int index = 0;
            for (int i = 0; i < cards.Count; i++)
            {
                if (cards[i].MaxPoint < cards[index].MaxPoint)
                {
                    index = i;
                }
            }
            return index;
        }

        /// <summary>
        /// Linear search for the first die whose MaxPoint equals point; returns -1 when none does.
        /// </summary>
        public static int GetSpecialPointCardIndex(List<DiceEntity> cards, int point)
        {
            if (cards.Count == 0)
            {
                return -1;
            }
            for (int i = 0; i < cards.Count; i++)
            {
                if (cards[i].MaxPoint == point)
                {
                    return i;
                }
            }
            return -1;
        }
    }
}
