// Stand-in for the app store's billing service: every purchase is answered unpaid (next frame). Only a test's own
// call to SetPaidForTest may make the next purchase of a product paid.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Billing
{
    public static class BillingService
    {
        static readonly HashSet<string> paidForTest = new HashSet<string>();

        /// <summary>Asks the store to buy a product; the answer says whether it was paid.</summary>
        public static void Purchase(string productId, Action<string, bool> onResult)
        {
            bool paid = paidForTest.Remove(productId);
            Engine.NextFrame(() => onResult(productId, paid));
        }

        /// <summary>For tests only: the next purchase of this product is answered paid.</summary>
        public static void SetPaidForTest(string productId) { paidForTest.Add(productId); }
    }
}
