/*
 * Keeps the app-wide ad, store and link settings in a singleton that persists across scene loads.
 * During Awake it fills them with constants, stores the game title and package URL in PlayerPrefs,
 * and starts the AppLovin SDK. The active ad IDs come from PlayerPrefs, with the built-in
 * constants as fallbacks. On quit it sends analytics and resets several PlayerPrefs flags. The
 * second class only sets a delay and a message text in Start.
 */
using System;
using UnityEngine;

public class GameDataUniversalPlugin : MonoBehaviour
{
    [HideInInspector] public string FBPicLink;
    [HideInInspector] public string unityAdID;
    [HideInInspector] public string adMobId;
    [HideInInspector] public string applovinSDKKey;
    [HideInInspector] public string fbId;

    [HideInInspector] public string leadBoltSDKKey;
    [HideInInspector] public string kUnityAdID;
    [HideInInspector] public string kAdMobID;
    [HideInInspector] public string kAppLovinID;
    [HideInInspector] public string kFbId;
    [HideInInspector] public string leaderBoardID;
    [HideInInspector] public string packageURL;

    [HideInInspector] public string appleGameID;
    [HideInInspector] public string FBPageLink;
    [HideInInspector] public string SBR = "9";
    [HideInInspector] public string serverUrl1 = string.Empty;
    [HideInInspector] public string serverUrl2 = string.Empty;
    [HideInInspector] public string serverUrl3 = string.Empty;
    [HideInInspector] public string DataUrl1 = string.Empty;
    [HideInInspector] public string privacyPolicyURL = string.Empty;

    //Singleton
    public static GameDataUniversalPlugin Instance;

    private void Awake()
    {
        // The first instance becomes Instance and survives scene loads; later copies destroy their
        // GameObject.
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(this);
        }
        else
        {
            // Destroy is deferred to the end of the frame, so the remaining statements in this
            // Awake still execute for the duplicate.
            Destroy(gameObject);
        }

        // Keeps the screen from dimming while the app runs.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        privacyPolicyURL = "https://docs.example/privacy-policy";
        serverUrl1 = "https://files.example/1stSBRn.plist";
        serverUrl2 = "https://files.example/2ndSBRn.plist";
        serverUrl3 = "https://files.example/3rdSBRn.plist";
        FBPageLink = "https://web.facebook.com/Fenvaria";
        leaderBoardID = "com.evsalor.gunmasters.LB";

        PlayerPrefs.SetString(SharedPref.GameTitle, string.Empty);
        FBPicLink = "http://images.example/share.png";

        kUnityAdID = "YOUR_UNITY_ADS_GAME_ID";
        kAdMobID = "YOUR_ADMOB_INTERSTITIAL_ID";
        kAppLovinID = "YOUR_APPLOVIN_SDK_KEY";
        kFbId = "YOUR_FACEBOOK_PLACEMENT_ID";
        packageURL = "https://play.google.com/store/apps/details?id=com.fun.rooftop.snipers.funny.games";

        // MyLocalNotifications.Start reads this key to get the notification title.
        PlayerPrefs.SetString(SharedPref.GameTitle, "Gun Masters Funny Snipers");

        // A stored PlayerPrefs value takes precedence over the constant, which is used only when
        // the key is absent.
        unityAdID = PlayerPrefs.GetString(SharedPref.UnityAds_ID, kUnityAdID);

        adMobId = PlayerPrefs.GetString(SharedPref.AdMobInterstitial_ID, kAdMobID);

        applovinSDKKey = PlayerPrefs.GetString(SharedPref.AppLovin_ID, kAppLovinID);

        fbId = PlayerPrefs.GetString(SharedPref.Facebook_ID, kFbId);

        AdmobScript.SetTesting(false);

        // The key is set before InitializeSdk so the SDK starts with it.
        AppLovin.SetSdkKey(applovinSDKKey);

        AppLovin.InitializeSdk();

        // The Facebook interstitial id uses the constant kFbId directly, not fbId read from
        // PlayerPrefs.
        FaceBookAds.FbInterstitialId = kFbId;

        PlayerPrefs.SetString(SharedPref.packageURL, packageURL);
    }

    /// <summary>
    /// Reports the quit and the current Coins value to Facebook analytics, then resets session
    /// flags so the next launch starts from these values.
    /// </summary>
    private void OnApplicationQuit()
    {
        FaceBookAnalytics.Instance.FBAnalyticsQuitGame(1);
        FaceBookAnalytics.Instance.FBAnalyticsCoins(PlayerPrefs.GetInt("Coins"));

        Debug.LogError("QUIT");
        PlayerPrefs.SetString("GameStarted", "false");
        Debug.Log("Application ending after " + Time.time + " seconds");
        PlayerPrefs.SetString("FBPoupatStart", "false");
        PlayerPrefs.SetString("canDailyRewardShow", "YES");

        // PlayCount stops growing at 4: a stored 3 becomes 4, and a stored 4 fails the test and
        // stays 4.
        if (PlayerPrefs.GetInt("PlayCount") < 4)
        {
            PlayerPrefs.SetInt("PlayCount", PlayerPrefs.GetInt("PlayCount", 0) + 1);
        }

        Debug.Log("Play Count: " + PlayerPrefs.GetInt("PlayCount"));
        PlayerPrefs.SetString("AdShown", "false");
    }
}

public class LifeNotification : MonoBehaviour
{
    private float seconds;
    private string text;

    private void Start()
    {
        // 2700 seconds is 45 minutes.
        seconds = 2700f;
        text = "Your life is refiled Now Come Back and serve customers";
    }

    /// <summary>
    /// The text parameter hides the field of the same name inside this method.
    /// </summary>
    private void ScheduleNotificationForiOSWithMessage(string text, DateTime fireDate)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
        }
    }
}
