/*
 * Keeps the coin balance in PlayerPrefs under the key Coins and shows it in coinsText. AddCoins
 * saves the new total at once but raises the shown count one coin at a time, each time flying the
 * coin image from the world origin to the text. AddCoinsNow and TryMakePurchase save and refresh
 * the text immediately. Because of this, currentCoinsOnDisplay can lag behind the stored balance
 * while coins are flying.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CoinManager : MonoBehaviour
{
    public static CoinManager instance;
    public Text coinsText;
    public Image coin;

    private int currentCoinsOnDisplay;

    void Awake()
    {
        // Overwrites instance on every Awake, so the last CoinManager to wake is the one
        // referenced.
        instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        if(GameManager.instance)
        {
            // During a match, the coin panel (the text's parent) stays hidden until coins are
            // added.
            if (GameManager.instance.game)
            {
                coinsText.transform.parent.gameObject.SetActive(false);
            }
        }
        UpdateText();
    }

    public void UpdateText()
    {
        currentCoinsOnDisplay = PlayerPrefs.GetInt("Coins", 0);
        coinsText.text = currentCoinsOnDisplay.ToString();
    }

    public void AddCoins(int coins)
    {
        coinsText.transform.parent.gameObject.SetActive(true);
        int newCoins = PlayerPrefs.GetInt("Coins", 0) + coins;
        PlayerPrefs.SetInt("Coins", newCoins);
        PlayerPrefs.Save();
        StartCoroutine(StartAddingCoins(coins));
    }

    public void AddCoinsNow(int coins)
    {
        coinsText.transform.parent.gameObject.SetActive(true);
        int newCoins = PlayerPrefs.GetInt("Coins", 0) + coins;
        PlayerPrefs.SetInt("Coins", newCoins);
        PlayerPrefs.Save();
        UpdateText();
    }

    public bool CanMakePurchase(int coins)
    {
        // A cost equal to the balance is allowed, so the balance can reach zero but not go below
        // it through this check.
        if (coins <= PlayerPrefs.GetInt("Coins", 0))
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public bool TryMakePurchase(int coins)
    {
        if (CanMakePurchase(coins))
        {
            PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins",0) - coins);
            PlayerPrefs.Save();
            UpdateText();
            return true;
        }
        else
        {
            return false;
        }
    }

    IEnumerator StartAddingCoins(int coins)
    {
        for(int i= 0; i < coins; i ++)
        {
            // Every coin flies at speed coins + 1. For example, 4 coins start 0.05 s apart, and
            // each t grows by deltaTime × 5 × 5, a trip of about 0.04 s.
            StartCoroutine(AddOneCoin(coins + 1f));
            // With zero or fewer coins the loop never runs, so this division is never reached.
            yield return new WaitForSeconds(0.2f / coins);
        }
    }

    IEnumerator AddOneCoin(float speed)
    {
        Vector3 startPos = Vector3.zero;
        Vector3 endPos = coinsText.gameObject.transform.position;
        coin.enabled = true;
        float t = 0;
        while(t < 1)
        {
            t += Time.deltaTime * speed * 5;
            coin.gameObject.transform.position = Vector3.Lerp(startPos, endPos, t) ;
            yield return null;
        }
        // All flights share one image, so the first flight to finish disables it while later ones
        // still move it.
        coin.enabled = false;
        currentCoinsOnDisplay += 1;
        coinsText.text = currentCoinsOnDisplay.ToString();
    }

    public void TryPurchaseCoinsFromStore()
    {
        SoundManager.instance.PlaySound(5);
        StoreManager.instance.EnableStoreManager(null);
    }
}
