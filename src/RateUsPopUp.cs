/*
 * Shows a rating popup in place of a menu passed in by the caller. It opens the stored store link,
 * saves and logs the choice, and restores the menu on close.
 */
using UnityEngine;

public class RateUsPopUp : MonoBehaviour
{

    public GameObject store;
    
    GameObject mainMenu;
    bool rated;

    /// <summary>
    /// objectToDisable may be null; the popup then opens without hiding anything.
    /// </summary>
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
        // A close right after OnRateUs logs no second rating.
        if (!rated)
            FaceBookAnalytics.Instance.FBAnalyticsRate(2, 2);
        rated = false;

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

        // Saved so the rating choice persists across sessions.
        PlayerPrefs.SetString(SharedPref.RateUs, "true");

        FaceBookAnalytics.Instance.FBAnalyticsRate(1, 2);

        rated = true;
        DisableStoreManager();
    }

    void UnlockCharacter(int index)
    {
        // The argument is one-based: UnlockCharacter(3) writes the keys Player12 and Player22.
        index--;
        PlayerPrefs.SetInt("Player1" + index.ToString(), 1);
        PlayerPrefs.SetInt("Player2" + index.ToString(), 1);
    }
}
