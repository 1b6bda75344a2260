/*
 * Drives the loaded menu scene through coins, achievements, pop-ups and in-app purchases, and
 * checks results through PlayerPrefs, on-screen text, panel visibility, the host log and the fake
 * ad and analytics counters. Each test seeds PlayerPrefs before Load() so the scene reads those
 * values on start. Time moves only through Host.Run, so animations and delays can be checked at
 * exact points. The purchase tests expect the store to decline unless
 * UnityPurchasing.PayNextPurchase() is called before a buy, and each call covers only the next
 * purchase.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void J10_CoinsLabelCountsUpAndTheCoinsButtonOpensTheStore()
    {
        // Seeding before Load() matters because the label is filled from the stored value on
        // start.
        PlayerPrefs.SetInt("Coins", 10);
        Load();
        Assert.Equal("10", scene.coins.coinsText.text);
        Assert.False(scene.coinPanel.activeSelf);
        // AddCoinsNow updates the label at once, 10 + 5 = 15, and the test expects it to also show
        // the coin panel.
        scene.coins.AddCoinsNow(5);
        Assert.True(scene.coinPanel.activeSelf);
        Assert.Equal("15", scene.coins.coinsText.text);
        // AddCoins stores the new total at once (15 + 5 = 20) but leaves the label at 15 and
        // counts it up over time, showing 17 after 0.1 s and reaching 20 by 0.4 s.
        scene.coins.AddCoins(5);
        Assert.Equal(20, PlayerPrefs.GetInt("Coins"));
        Assert.Equal("15", scene.coins.coinsText.text);
        Host.Run(0.1f);
        Assert.Equal("17", scene.coins.coinsText.text);
        Host.Run(0.3f);
        Assert.Equal("20", scene.coins.coinsText.text);

        scene.coins.TryPurchaseCoinsFromStore();
        Assert.Equal("Sound clip5", Host.Log.Last());
        Assert.True(scene.storePanel.activeSelf);
    }

    [Fact]
    public void PurchasesSpendOnlyWhatThereIs()
    {
        PlayerPrefs.SetInt("Coins", 30);
        Load();
        // One coin over the balance of 30 is refused by both methods, and the failed try leaves
        // the stored balance unchanged.
        Assert.False(scene.coins.CanMakePurchase(31));
        Assert.False(scene.coins.TryMakePurchase(31));
        Assert.Equal(30, PlayerPrefs.GetInt("Coins"));
        Assert.True(scene.coins.CanMakePurchase(30));
        // Spending the exact balance is allowed and brings both the stored value and the label
        // down to zero.
        Assert.True(scene.coins.TryMakePurchase(30));
        Assert.Equal(0, PlayerPrefs.GetInt("Coins"));
        Assert.Equal("0", scene.coins.coinsText.text);
    }

    [Fact]
    public void J11_AchievementsAtTheirTargetAreCollectedOnce()
    {
        // Kills above the target of ten still display as 10/10, so collecting is allowed once the
        // count is at or past the target.
        PlayerPrefs.SetInt("Kills", 12);
        PlayerPrefs.SetInt("OnFire", 1);
        Load();
        GoalsAchievement goals = scene.goals;
        Assert.Equal("10/10 KILL", goals.currentGoalsText.text);
        Assert.True(goals.collect.interactable);
        Assert.True(goals.CheckIfCollectable());
        // Collecting the kill goal pays 50 coins and locks the button, so a second check reports
        // it as no longer collectable.
        goals.UnlockAchievement();
        Assert.Equal(50, PlayerPrefs.GetInt("Coins"));
        Assert.True(goals.complete.activeSelf);
        Assert.False(goals.incomplete.activeSelf);
        Assert.False(goals.collect.interactable);
        Assert.False(goals.CheckIfCollectable());

        OnFireAchievement onFire = scene.onFire;
        Assert.True(onFire.collect.interactable);
        Assert.False(onFire.complete.activeSelf);
        Assert.True(onFire.CheckIfCollectable());
        // The on-fire reward adds 30 coins, taking the total from 50 to 80, and moves the OnFire
        // flag from 1 to 2, which marks it as collected.
        onFire.UnlockAchievement();
        Assert.Equal(80, PlayerPrefs.GetInt("Coins"));
        Assert.Equal(2, PlayerPrefs.GetInt("OnFire"));
        Assert.True(onFire.complete.activeSelf);
        Assert.False(onFire.collect.interactable);
        Assert.False(onFire.CheckIfCollectable());
    }

    [Fact]
    public void AchievementsAreNotCollectableBeforeTheirTarget()
    {
        PlayerPrefs.SetInt("Kills", 9);
        Load();
        // At nine kills both achievements stay locked: the button is not interactable and the
        // incomplete marker stays visible.
        Assert.Equal("9/10 KILL", scene.goals.currentGoalsText.text);
        Assert.False(scene.goals.collect.interactable);
        Assert.False(scene.goals.CheckIfCollectable());
        Assert.False(scene.onFire.collect.interactable);
        Assert.True(scene.onFire.incomplete.activeSelf);
        Assert.False(scene.onFire.CheckIfCollectable());
    }

    [Fact]
    public void J12_PopUpsHideTheMenuAndShowTheStartupAdWhenClosed()
    {
        Load();
        GameObject menu = scene.menu;
        scene.achievementPopUp.EnableStoreManager(menu);
        Assert.True(scene.achievementPopUp.achievementAnimator.GetBool("IsIn"));
        // The menu stays visible for the first 0.86 s of the pop-up animation and is hidden by
        // 0.92 s.
        Host.Run(0.86f);
        Assert.True(menu.activeSelf);
        Host.Run(0.06f);
        Assert.False(menu.activeSelf);
        scene.achievementPopUp.DisableStoreManager();
        Assert.True(menu.activeSelf);
        Assert.False(scene.achievementPopUp.achievementAnimator.GetBool("IsIn"));
        // Each pop-up close is expected to show one ad, so FaceBookAds.shown goes up by one per
        // close.
        Assert.Equal(1, FaceBookAds.shown);

        scene.rateUs.EnableStoreManager(menu);
        Assert.True(scene.rateUsPanel.activeSelf);
        Assert.False(menu.activeSelf);
        // Rating opens the package URL, saves the rated flag, logs one analytics event and closes
        // the panel, which counts as the second ad.
        scene.rateUs.OnRateUs();
        Assert.Contains("OpenURL " + scene.gameData.packageURL, Host.Log);
        Assert.Equal("true", PlayerPrefs.GetString(SharedPref.RateUs));
        Assert.Equal(new[] { "Rate 1 2" }, FaceBookAnalytics.Instance.events);
        Assert.False(scene.rateUsPanel.activeSelf);
        Assert.True(menu.activeSelf);
        Assert.Equal(2, FaceBookAds.shown);

        scene.removeAds.EnableStoreManager(menu);
        scene.removeAds.DisableStoreManager();
        Assert.Equal(3, FaceBookAds.shown);
        scene.removeAds.EnableStoreManager(menu);
        // Buying from the remove-ads panel closes it without another ad, so the count stays at 3;
        // the product error is logged because no payment was queued.
        scene.removeAds.OnMakePurchase();
        Assert.Contains("Error: ProductID" + Purchaser._RemoveAds, Host.Log);
        Assert.False(scene.removeAdsPanel.activeSelf);
        Assert.True(menu.activeSelf);
        Assert.Equal(3, FaceBookAds.shown);
        Assert.Equal(4, Count("Sound clip5"));
    }

    [Fact]
    public void PopUpsCloseWithNoMenuAndNoAdOnceAdsAreRemoved()
    {
        Load();
        // Once RemoveAds is "true", closing a pop-up shows no ad, and passing a null menu is
        // accepted.
        PlayerPrefs.SetString(SharedPref.RemoveAds, "true");
        scene.removeAds.EnableStoreManager(null);
        scene.removeAds.DisableStoreManager();
        scene.achievementPopUp.EnableStoreManager(null);
        Host.Run(1);
        scene.achievementPopUp.DisableStoreManager();
        Assert.False(scene.removeAdsPanel.activeSelf);
        Assert.Equal(0, FaceBookAds.shown);
        Assert.Equal(2, Count("Sound clip5"));
    }

    /// <summary>
    /// The order matches the purchase-failure log lines produced by buying items 1 through 16.
    /// </summary>
    static readonly string[] ProductsByItem =
    {
        Purchaser._character2Miss, Purchaser._character2, Purchaser._character3, Purchaser._character4, Purchaser._character5,
        Purchaser._character6, Purchaser._character7, Purchaser._character8, Purchaser._character9, Purchaser._buy80Coins,
        Purchaser._buy200Coins, Purchaser._buy450Coins, Purchaser._buy700Coins, Purchaser._buyFullVersionAllCharacters, Purchaser._RemoveAds,
    };

    [Fact]
    public void J13_EveryItemAsksTheStoreWhichAnswersUnpaidAndRestoresOnApplePlatforms()
    {
        Load();
        // Sixteen item numbers are expected to produce exactly the fifteen failures listed in
        // ProductsByItem, in the same order.
        for (int item = 1; item <= 16; item++) scene.purchaser.BuyItems(item);
        string[] failed = Host.Log.Where(l => l.StartsWith("Error: OnPurchaseFailed")).ToArray();
        Assert.Equal(ProductsByItem.Select(p => $"Error: OnPurchaseFailed: FAIL. Product: '{p}', PurchaseFailureReason: PaymentDeclined"), failed);
        Assert.Equal(0, PlayerPrefs.GetInt("Player11"));
        Assert.Equal(0, PlayerPrefs.GetInt("Coins"));
        Assert.Equal("", PlayerPrefs.GetString(SharedPref.RemoveAds));

        scene.purchaser.RestorePurchases();
        // Restore is refused on the default Linux platform and only goes ahead after the platform
        // is switched to iPhone.
        Assert.Equal("Error: RestorePurchases FAIL. Not supported on this platform. Current = LinuxPlayer", Host.Log.Last());
        Host.Platform = RuntimePlatform.IPhonePlayer;
        scene.purchaser.RestorePurchases();
        Assert.StartsWith("Error: RestorePurchases continuing: True", Host.Log.Last());
    }

    [Fact]
    public void WithNoInternetBuyingAsksNothing()
    {
        Load();
        Host.Internet = NetworkReachability.NotReachable;
        // A payment is queued so that a request would succeed, which shows that buying is skipped
        // when there is no network.
        UnityPurchasing.PayNextPurchase();
        scene.purchaser.BuyItems(16);
        Assert.DoesNotContain(Host.Log, l => l.Contains("ProductID"));
        Assert.Equal("", PlayerPrefs.GetString(SharedPref.RemoveAds));
    }

    [Fact]
    public void PaidPurchasesGiveWhatProcessPurchaseSays()
    {
        Load();
        void Pay(int item)
        {
            UnityPurchasing.PayNextPurchase();
            scene.purchaser.BuyItems(item);
        }
        Pay(2);
        // Item 2 sets the Player12 and Player22 flags but leaves Player11 at 0.
        Assert.Equal((1, 1, 0), (PlayerPrefs.GetInt("Player12"), PlayerPrefs.GetInt("Player22"), PlayerPrefs.GetInt("Player11")));
        Pay(11);
        Assert.Equal(80, PlayerPrefs.GetInt("Coins"));
        Pay(14);
        // Item 14 adds 700 coins to the 80 already held, making 780, and also sets RemoveAds.
        Assert.Equal(780, PlayerPrefs.GetInt("Coins"));
        Assert.Equal("true", PlayerPrefs.GetString(SharedPref.RemoveAds));
        PlayerPrefs.SetString(SharedPref.RemoveAds, "");
        Pay(16);
        Assert.Equal("true", PlayerPrefs.GetString(SharedPref.RemoveAds));
        // Item 15 unlocks all nine characters, setting both flags for n = 1 to 9.
        Pay(15);
        for (int n = 1; n <= 9; n++)
            Assert.Equal((1, 1), (PlayerPrefs.GetInt("Player1" + n), PlayerPrefs.GetInt("Player2" + n)));
        Assert.Equal(new[] { "IAP 2 5", "IAP 1 1", "IAP 1 4", "IAP 3 0", "IAP 4 0" }, FaceBookAnalytics.Instance.events);
        // Buying with no payment queued fails, which shows that each PayNextPurchase covers only
        // one purchase.
        scene.purchaser.BuyItems(16);
        Assert.Contains(Host.Log, l => l.StartsWith("Error: OnPurchaseFailed"));
    }
}
