/*
 * Starts a store purchase keyed by the enum name and hands the three outcome callbacks straight
 * through.
 */
using System;

namespace EscapeEngine
{
    public class PurchaseHelper
    {
        public void MakePurchase(PurchaseIDType purchaseType, Action onSuccess, Action onError, Action onCancel)
        {
            Billing.Store.Purchase(purchaseType.ToString(), onSuccess, onError, onCancel);
        }
    }
}
