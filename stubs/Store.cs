// Stand-in for the device's billing service (the store), not rebuilt: every purchase answers unpaid
// and nothing is owned. Only a test may put a store of its own in its place.
using System;
using UnityEngine;

namespace Billing
{
    public class Store
    {
        public static Store current = new Store();

        public virtual void Purchase(string productId, Action<string, bool> onResult)
        {
            Debug.Log("[store] " + productId + ": not paid");
            onResult(productId, false);
        }

        // Hands on each product the player owns.
        public virtual void Restore(Action<string> onOwned)
        {
            Debug.Log("[store] restore: nothing owned");
        }
    }
}
