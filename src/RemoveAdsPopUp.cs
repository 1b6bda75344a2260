/*
 * Shows a remove-ads popup over a menu passed in by the caller, with a button that requests
 * purchase of item 16 and then closes the popup.
 */
using UnityEngine;

public class RemoveAdsPopUp : MonoBehaviour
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
        SoundManager.instance.PlaySound(5);

        if (mainMenu)
        {
            mainMenu.SetActive(true);
        }
        AdsMonetization.Instance.ShowStartupAds();
        
        store.SetActive(false);
    }

    public void OnMakePurchase()
    {
        SoundManager.instance.PlaySound(5);

        // The popup closes right after the request without waiting for a result, and it skips the
        // startup ads that a plain close shows.
        Purchaser.instance.BuyItems(16);

        Debug.LogError("Ads removed!");

        if (mainMenu)
        {
            mainMenu.SetActive(true);
        }
        store.SetActive(false);
    }
}
