// Stand-in for the in-app billing plugin (OpenIAB) that the "OpenIAB" object's InAppBtn calls. No
// store is reached and nothing is paid: every purchase answers unpaid, through the failed event.
// Only a test's own call to SetPaidForTest makes it answer with a purchase.
using System;
using UnityEngine;

namespace OnePF
{
    public class Purchase
    {
        public string Sku { get; internal set; }
    }

    public static class OpenIAB
    {
        static bool paidForTest;

        public static event Action<Purchase> purchaseSucceededEvent;
        public static event Action<string> purchaseFailedEvent;

        public static void SetPaidForTest(bool paid)
        {
            paidForTest = paid;
        }

        public static void purchaseProduct(string sku)
        {
            UnityHost.Trace?.Invoke("billing: purchase of " + sku + (paidForTest ? " paid (test)" : " unpaid"));
            if (paidForTest)
            {
                purchaseSucceededEvent?.Invoke(new Purchase { Sku = sku });
            }
            else
            {
                purchaseFailedEvent?.Invoke("unpaid");
            }
        }
    }
}
