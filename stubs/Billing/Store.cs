// Stand-in for the app store: no store here, so nothing is bought unless a test marks it.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Billing
{
    public static class Store
    {
        private static readonly HashSet<string> _purchased = new HashSet<string>();

        public static bool IsPurchased(string productId)
        {
            return _purchased.Contains(productId);
        }

        // Always answers unpaid.
        public static void Purchase(string productId, Action onSuccess, Action onError, Action onCancel)
        {
            Debug.Log("Store: no store here, " + productId + " is not bought");
            onError();
        }

        // Tests only.
        public static void MarkPurchased(string productId)
        {
            _purchased.Add(productId);
        }

        // Tests only: forgets the marks.
        public static void Reset()
        {
            _purchased.Clear();
        }
    }
}
