// Stand-in for the game's Facebook analytics SDK wrapper, not its code: nothing is sent; each
// event is logged and kept with its values.
using System.Collections.Generic;
using UnityEngine;

public sealed class FaceBookAnalytics
{
    public static readonly FaceBookAnalytics Instance = new FaceBookAnalytics();
    public readonly List<string> events = new List<string>();

    void Keep(string name, params int[] values)
    {
        string e = name + " " + string.Join(" ", values);
        events.Add(e);
        Debug.Log("Analytics: " + e);
    }

    public void FBAnalyticsIAP(int kind, int item) => Keep("IAP", kind, item);
    public void FBAnalyticsRate(int rating, int source) => Keep("Rate", rating, source);
    public void FBAnalyticsQuitGame(int count) => Keep("QuitGame", count);
    public void FBAnalyticsCoins(int coins) => Keep("Coins", coins);
}
