// Stand-in for the Unity Ads interstitial: no ad service is reached; showing an ad prints so.
using System;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static void Show()
        {
            Console.WriteLine("ad: an interstitial ad is shown");
        }
    }
}
