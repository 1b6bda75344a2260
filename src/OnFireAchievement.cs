/*
 * Shows a reward whose state is an integer under achievementTag in PlayerPrefs. At 0 the collect
 * button is locked, at 1 it is enabled and CheckIfCollectable returns true, and at 2 the complete
 * panel shows. UnlockAchievement writes 2, adds the coins through CoinManager and reruns Start to
 * refresh the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class OnFireAchievement : MonoBehaviour
{
    public int coinsToBeGivenOnUnlock;
    public string achievementTag;
    public GameObject complete;
    public GameObject incomplete;
    public Text totalCoinsText;
    public Button collect;

    // Start is called before the first frame update
    void Start()
    {
        totalCoinsText.text = coinsToBeGivenOnUnlock.ToString();
        // Any stored value other than 0, 1 or 2 matches no branch, leaving the button and panels
        // as they were.
        if(PlayerPrefs.GetInt(achievementTag, 0) == 0)
        {
            collect.interactable = false;
            complete.SetActive(false);
            incomplete.SetActive(true);
        }
        else if(PlayerPrefs.GetInt(achievementTag, 0) == 1)
        {
            collect.interactable = true;
            complete.SetActive(false);
            incomplete.SetActive(true);
        }
        else if (PlayerPrefs.GetInt(achievementTag, 0) == 2)
        {
            collect.interactable = false;
            complete.SetActive(true);
            incomplete.SetActive(false);
        }
    }

    public void UnlockAchievement()
    {
        SoundManager.instance.PlaySound(5);
        PlayerPrefs.SetInt(achievementTag, 2);
        CoinManager.instance.AddCoinsNow(coinsToBeGivenOnUnlock);
        PlayerPrefs.Save();
        Start();
    }

    public bool CheckIfCollectable()
    {
        if (PlayerPrefs.GetInt(achievementTag, 0) == 1)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
}
