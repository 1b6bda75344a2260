/*
 * Publishes itself as a static instance and, on Start, writes a fixed set of default rating,
 * counter and ad settings to PlayerPrefs. It copies the ad IDs from
 * GameDataUniversalPlugin.Instance, which must already exist and have run its Awake.
 */
using System.Collections.Generic;
using UnityEngine;

public class NewPlistRatting : MonoBehaviour
{
    public static NewPlistRatting instance;
    private int optionCounter;
    private WWW www;
    private Dictionary<string, string> ratingDictionary = new Dictionary<string, string>();
    private Dictionary<string, string> ratingDictionary2 = new Dictionary<string, string>();

    public void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        SetDefaultValues();
    }

    private void SetDefaultValues()
    {
        // These writes run on every launch, so any stored rating or ad counters are reset to these
        // defaults each time.
        PlayerPrefs.SetString(SharedPref.CanRate, "YES");
        PlayerPrefs.SetInt(SharedPref.RateCounter, 2);
        PlayerPrefs.SetInt(SharedPref.SOcounter, 5);
        PlayerPrefs.SetInt(SharedPref.AdsCounter, 3);
        PlayerPrefs.SetInt(SharedPref.Placement1Ads, 1);
        PlayerPrefs.SetInt(SharedPref.Placement2Ads, 1);
        PlayerPrefs.SetInt(SharedPref.Placement3Ads, 1);
        // These overwrite the keys that GameDataUniversalPlugin.Awake reads with the same
        // constants as fallbacks, so later launches read back the same IDs.
        PlayerPrefs.SetString(SharedPref.AppLovin_ID, GameDataUniversalPlugin.Instance.kAppLovinID);
        PlayerPrefs.SetString(SharedPref.AdMobInterstitial_ID, GameDataUniversalPlugin.Instance.kAdMobID);
        PlayerPrefs.SetString(SharedPref.UnityAds_ID, GameDataUniversalPlugin.Instance.kUnityAdID);
        PlayerPrefs.SetString(SharedPref.Facebook_ID, GameDataUniversalPlugin.Instance.kFbId);
    }
}
