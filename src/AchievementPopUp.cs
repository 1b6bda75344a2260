/*
 * Singleton pop-up controller. Showing it sets the animator's IsIn flag and, after 0.9 seconds,
 * hides the object passed in. Hiding it clears the flag, reactivates that object at once, plays
 * sound 5 and asks AdsMonetization for startup ads. mainMenu carries the object between the two
 * calls, so hiding restores whatever the last show call was given.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AchievementPopUp : MonoBehaviour
{
    public GameObject popUp;
    
    private GameObject mainMenu;
    public Animator achievementAnimator;

    public static AchievementPopUp instance;

    void Awake()
    {
        // A second copy destroys its whole GameObject, so instance keeps pointing at the first
        // one.
        if(instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public void EnableStoreManager(GameObject objectToDisable)
    {
        mainMenu = objectToDisable;
        StartCoroutine(EnablePopUp());
    }

    public void DisableStoreManager()
    {
        SoundManager.instance.PlaySound(5);
        StartCoroutine(DisablePopUp());
        AdsMonetization.Instance.ShowStartupAds();
    }

    IEnumerator EnablePopUp()
    {
        achievementAnimator.SetBool("IsIn", true);
        yield return new WaitForSeconds(0.9f);
        if(mainMenu)
        {
            mainMenu.SetActive(false);
        }
       
    }

    IEnumerator DisablePopUp()
    {
        achievementAnimator.SetBool("IsIn", false);
        if (mainMenu)
        {
            mainMenu.SetActive(true);
        }
        yield return null;
    }
}
