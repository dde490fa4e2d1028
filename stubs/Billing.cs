// Stand-in for the app store's billing: prices come from its own list, and no payment can be made
// here, so every purchase answers not paid; only a test's own call to ApproveNextPurchase (internal,
// seen by the tests alone) makes the next purchase answer paid.
using System;
using System.Collections.Generic;

namespace Billing
{
    public static class AppStore
    {
        private static readonly Dictionary<string, string> prices = new Dictionary<string, string>
        {
            ["gems_pack_1"] = "$0.99", ["gems_pack_2"] = "$4.99", ["gems_pack_3"] = "$9.99",
            ["gems_pack_4"] = "$19.99", ["gems_pack_5"] = "$49.99", ["gems_pack_6"] = "$99.99",
            ["offer_pack_1"] = "$1.99", ["offer_pack_2"] = "$4.99", ["offer_pack_3"] = "$9.99",
        };
        private static bool approved;

        public static string GetPrice(string productId) => prices[productId];
        public static bool Purchase(string productId)
        {
            bool paid = approved;
            approved = false;
            Console.WriteLine($"store: {productId} {(paid ? "paid" : "not paid")}");
            return paid;
        }
        internal static void ApproveNextPurchase() => approved = true;
    }
}
