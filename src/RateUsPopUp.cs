using UnityEngine;

/// <summary>
/// The rate pop-up hides the given menu while it is open and puts it back when closed.
/// </summary>
public class RateUsPopUp : MonoBehaviour
{

    public GameObject store;
    
    GameObject mainMenu;

    public void EnableStoreManager(GameObject objectToDisable)
    {
        mainMenu = objectToDisable;
        store.SetActive(true);
        if (mainMenu)
        {
            mainMenu.SetActive(false);
        }
    }

    public void DisableStoreManager()
    {
        // This rating value is logged on every close, including right after OnRateUs logs its own.
        FaceBookAnalytics.Instance.FBAnalyticsRate(2, 2);

        SoundManager.instance.PlaySound(5);

        if (mainMenu)
        {
            mainMenu.SetActive(true);
        }
        store.SetActive(false);

        AdsMonetization.Instance.ShowStartupAds();
    }

    public void OnRateUs()
    {
        Application.OpenURL(PlayerPrefs.GetString(SharedPref.packageURL));

        // The flag is saved before the pop-up closes, even if the link does not open.
        PlayerPrefs.SetString(SharedPref.RateUs, "true");

        FaceBookAnalytics.Instance.FBAnalyticsRate(1, 2);

        DisableStoreManager();
    }

    void UnlockCharacter(int index)
    {
        index--;
        PlayerPrefs.SetInt("Player1" + index.ToString(), 1);
        PlayerPrefs.SetInt("Player2" + index.ToString(), 1);
    }
}
