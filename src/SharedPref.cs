/*
 * Gathers the text keys for saved settings into one class, so other code can name a key by field
 * instead of retyping its text. Each value is the same as its field's name.
 */
using UnityEngine;

public class SharedPref  {
    /// <summary>
    /// These fields are static but not readonly, so any code can reassign a key at run time.
    /// </summary>
    public static string CanRate = "CanRate";
    public static string RateCounter = "RateCounter";
    public static string SOcounter = "SOcounter";
    public static string AdsCounter = "AdsCounter";
    public static string AppLovin_ID = "AppLovin_ID";
    public static string AdMobInterstitial_ID = "AdMobInterstitial_ID";
	public static string UnityAds_ID = "UnityAds_ID";
	public static string Facebook_ID = "Facebook_ID";

    public static string didSBRFinish = "didSBRFinish";
    public static string ADsForFirstTime = "ADsForFirstTime";
    public static string AdsPrefAtGameWin = "AdsPrefAtGameWin";
    public static string PauseAdsCounter = "PauseAdsCounter";

    public static string Placement1Ads = "Placement1Ads";
    public static string Placement2Ads = "Placement2Ads";
    public static string Placement3Ads = "Placement3Ads";

    /// <summary>
    /// This field holds only the key text "packageURL", not an address.
    /// </summary>
    public static string packageURL = "packageURL";

    public static string gameOverCounter = "gameOverCounter";
	public static string RateUs = "RateUs";
	public static string RemoveAds = "RemoveAds";

	public static string policy = "policy";
	public static string GameTitle = "GameTitle";
}
