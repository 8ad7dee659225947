// Stands in for the app store's billing service that Payments talks to. It is not a store, and not
// Unity IAP: nothing is sold. Every purchase answers unpaid and a restore finds nothing, unless test
// code has set paidForTests (only tests may set it; the game's code cannot reach it).
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("tests")]

namespace Store
{
    public static class Billing
    {
        internal static bool paidForTests;
        static List<string> paid = new List<string>();

        public static void Purchase(string productId, Action<bool> answer)
        {
            if (paidForTests)
                paid.Add(productId);
            answer(paidForTests);
        }

        // The products bought while paidForTests was set.
        public static void Restore(Action<string[]> answer)
        {
            answer(paidForTests ? paid.ToArray() : new string[0]);
        }

        internal static void Reset()
        {
            paidForTests = false;
            paid.Clear();
        }
    }
}
