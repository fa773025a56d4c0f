// Stands in for Unity IAP's store, the side that keeps what was bought, written from the game's use. Namespace Stubs:
// only a test's own call marks a product bought; nothing in the game, its settings, files or command line does.
using System;
using System.Collections.Generic;

namespace Stubs
{
    public static class Store
    {
        private static readonly HashSet<string> Bought = new HashSet<string>();

        /// <summary>Gives the product a receipt, as if the player had bought it on another occasion.</summary>
        public static void MarkBought(string productId)
        {
            if (string.IsNullOrEmpty(productId)) throw new ArgumentException("A product needs an id.", nameof(productId));
            Bought.Add(productId);
        }

        /// <summary>Forgets every purchase: the store of a player who never bought anything.</summary>
        public static void Reset()
        {
            Bought.Clear();
        }

        internal static bool IsBought(string productId)
        {
            return productId != null && Bought.Contains(productId);
        }
    }
}
