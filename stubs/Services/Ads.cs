// Stand-ins for the ad networks' SDKs (AdMob, AppLovin, Facebook Audience Network), not their code:
// no ad is fetched or shown; each logs what it is given, and the bridge keeps its settings.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class AdmobScript
{
    public static void SetTesting(bool testing) => Debug.Log("AdMob: testing " + testing);
}

public static class AppLovin
{
    public static void SetSdkKey(string key) => Debug.Log("AppLovin: SDK key " + key);
    public static void InitializeSdk() => Debug.Log("AppLovin: SDK initialized");
}

public static class FaceBookAds
{
    public static string FbInterstitialId;
    public static int shown;

    public static void ShowInterstitial()
    {
        shown++;
        Debug.Log("Ad: interstitial " + FbInterstitialId + " shown");
    }
}

namespace AudienceNetwork
{
    public sealed class AdSettingsBridge
    {
        public static AdSettingsBridge Instance { get; internal set; } = new AdSettingsBridge();
        public readonly List<string> testDevices = new List<string>();
        public string urlPrefix;
        public bool isChildDirected;
        /// <summary>
        /// The token here is a random GUID made once per bridge, not one issued by the Audience
        /// Network SDK.
        /// </summary>
        readonly string bidderToken = Guid.NewGuid().ToString("N");

        public void addTestDevice(string deviceID)
        {
            testDevices.Add(deviceID);
            Debug.Log("Audience Network: test device " + deviceID);
        }

        public void setUrlPrefix(string urlPrefix)
        {
            this.urlPrefix = urlPrefix;
            Debug.Log("Audience Network: URL prefix " + urlPrefix);
        }

        public void setIsChildDirected(bool isChildDirected)
        {
            this.isChildDirected = isChildDirected;
            Debug.Log("Audience Network: child directed " + isChildDirected);
        }

        public string getBidderToken() => bidderToken;
    }
}
