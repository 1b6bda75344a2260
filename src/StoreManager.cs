using UnityEngine;

/// <summary>
/// The coin store panel: opening it hides the given menu, if there is one.
/// </summary>
public class StoreManager : MonoBehaviour
{
    public static StoreManager instance;
    public GameObject store;

    GameObject mainMenu;

    void Awake()
    {
        instance = this;
    }

    public void EnableStoreManager(GameObject objectToDisable)
    {
        mainMenu = objectToDisable;
        store.SetActive(true);
        if (mainMenu)
        {
            mainMenu.SetActive(false);
        }
    }
}
