/*
 * Shows progress toward a kill-count reward read from PlayerPrefs under goalsTag and lets the
 * reward be collected once. The achievementTag key holds 1 after collection. Start enables the
 * collect button only when the count has reached totalGoals and that key is still 0.
 * UnlockAchievement marks the reward collected, adds the coins through CoinManager and reruns
 * Start to refresh the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class GoalsAchievement : MonoBehaviour
{
    public int totalGoals;
    public int coinsToBeGivenOnUnlock;
    public string goalsTag;
    public string achievementTag;
    public Text currentGoalsText;
    public GameObject complete;
    public GameObject incomplete;
    public Text totalCoinsText;
    public Button collect;

    // Start is called before the first frame update
    void Start()
    {
        int actualTotal = PlayerPrefs.GetInt(goalsTag, 0);
        // Clamped for display: 12 kills with totalGoals 10 shows 10/10 KILL.
        actualTotal = Mathf.Min(actualTotal, totalGoals);
        currentGoalsText.text = actualTotal.ToString() + "/" + totalGoals.ToString() + " KILL";
        totalCoinsText.text = coinsToBeGivenOnUnlock.ToString();
        if (actualTotal < totalGoals || PlayerPrefs.GetInt(achievementTag, 0) == 1)
        {
            collect.interactable = false;
        }
        else
        {
            collect.interactable = true;
        }
        if(PlayerPrefs.GetInt(achievementTag, 0) == 1)
        {
            complete.SetActive(true);
            incomplete.SetActive(false);
        }
        else
        {
            complete.SetActive(false);
            incomplete.SetActive(true);
        }
        
    }

    public void UnlockAchievement()
    {
        SoundManager.instance.PlaySound(5);
        PlayerPrefs.SetInt(achievementTag, 1);
        CoinManager.instance.AddCoinsNow(coinsToBeGivenOnUnlock);
        PlayerPrefs.Save();
        Start();
    }

    public bool CheckIfCollectable()
    {
        if (PlayerPrefs.GetInt(goalsTag, 0) >= totalGoals && PlayerPrefs.GetInt(achievementTag , 0) == 0)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
}
