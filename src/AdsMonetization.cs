using UnityEngine;

/// <summary>
/// Shows the startup interstitial, unless the ads were removed by a purchase.
/// </summary>
public class AdsMonetization : MonoBehaviour
{
    public static AdsMonetization Instance;

    void Awake()
    {
        Instance = this;
    }

    public void ShowStartupAds()
    {
        if (PlayerPrefs.GetString(SharedPref.RemoveAds) == "true")
        {
            return;
        }
        FaceBookAds.ShowInterstitial();
    }
}
