/*
 * Checks the startup and lifecycle work of the loaded scene: settings and ad IDs saved to
 * PlayerPrefs, ad SDK setup, play counting on quit, notification scheduling on pause, the ad
 * settings bridge, main-thread action queueing and sound playback. Each test seeds state where
 * needed, calls Load(), then drives the host with Quit, Pause or Frame.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AudienceNetwork;
using Assets.SimpleAndroidNotifications;
using UnityEngine;
using Xunit;

public class ServiceTests : GameTest
{
    [Fact]
    public void J14_SettingsAreSavedOnWakeAndQuitCountsPlays()
    {
        PlayerPrefs.SetInt("Coins", 7);
        PlayerPrefs.SetInt("PlayCount", 3);
        Load();
        Assert.NotEmpty(PlayerPrefs.GetString(SharedPref.GameTitle));
        Assert.Equal(scene.gameData.packageURL, PlayerPrefs.GetString(SharedPref.packageURL));
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
        Assert.Equal(scene.gameData.kFbId, FaceBookAds.FbInterstitialId);
        Assert.Contains("AppLovin: SDK key " + scene.gameData.applovinSDKKey, Host.Log);
        Assert.Contains("AppLovin: SDK initialized", Host.Log);

        // The first quit logs the quit and coin events and raises PlayCount from 3 to 4; a second
        // quit leaves it at 4, so counting happens only once.
        Host.Quit();
        Assert.Equal(new[] { "QuitGame 1", "Coins 7" }, FaceBookAnalytics.Instance.events);
        Assert.Equal(4, PlayerPrefs.GetInt("PlayCount"));
        Host.Quit();
        Assert.Equal(4, PlayerPrefs.GetInt("PlayCount"));
    }

    [Fact]
    public void J15_DefaultCountersAndAdIdsAreSavedOnStart()
    {
        Load();
        Assert.Equal("YES", PlayerPrefs.GetString(SharedPref.CanRate));
        Assert.Equal(new[] { 2, 5, 3, 1, 1, 1 }, new[] { SharedPref.RateCounter, SharedPref.SOcounter, SharedPref.AdsCounter,
            SharedPref.Placement1Ads, SharedPref.Placement2Ads, SharedPref.Placement3Ads }.Select(k => PlayerPrefs.GetInt(k)));
        GameDataUniversalPlugin data = scene.gameData;
        Assert.Equal(new[] { data.kAppLovinID, data.kAdMobID, data.kUnityAdID, data.kFbId }, new[] { SharedPref.AppLovin_ID,
            SharedPref.AdMobInterstitial_ID, SharedPref.UnityAds_ID, SharedPref.Facebook_ID }.Select(k => PlayerPrefs.GetString(k)));
    }

    [Fact]
    public void J16_StartCancelsNotificationsAndPausingSchedulesOneForTomorrow()
    {
        // A notification scheduled before Load() is expected to be cancelled on start.
        NotificationManager.SendWithAppIcon(TimeSpan.FromHours(1), "old", "old", new Color(0, 0, 0), NotificationIcon.Bell);
        Load();
        Assert.Empty(NotificationManager.scheduled);
        // Resuming (pause false) schedules nothing; only going into pause schedules a single
        // notification one day ahead, titled with the saved game title.
        Host.Pause(false);
        Assert.Empty(NotificationManager.scheduled);
        Host.Pause(true);
        var (delay, title, message, icon) = Assert.Single(NotificationManager.scheduled);
        Assert.Equal(TimeSpan.FromDays(1), delay);
        Assert.Equal(PlayerPrefs.GetString(SharedPref.GameTitle), title);
        Assert.NotEmpty(message);
        Assert.Equal(NotificationIcon.Bell, icon);
    }

    [Fact]
    public void J17_AdSettingsReachTheBridgeAndQueuedActionsRunNextFrameInOrder()
    {
        Load();
        AdSettings.AddTestDevice("device");
        AdSettings.SetUrlPrefix("prefix");
        AdSettings.SetIsChildDirected(true);
        AdSettingsBridge bridge = AdSettingsBridge.Instance;
        Assert.Equal(new[] { "device" }, bridge.testDevices);
        Assert.Equal("prefix", bridge.urlPrefix);
        Assert.True(bridge.isChildDirected);
        Assert.Equal(bridge.getBidderToken(), AdSettings.GetBidderToken());

        var order = new List<int>();
        scene.adHandler.executeOnMainThread(() => order.Add(1));
        scene.adHandler.executeOnMainThread(() => order.Add(2));
        Assert.Empty(order);
        // Queued actions wait for the next frame and then run in the order they were queued.
        Host.Frame();
        Assert.Equal(new[] { 1, 2 }, order);
        scene.adHandler.removeFromParent();
        Host.Frame();
        // Unity's overloaded == makes a destroyed object compare equal to null, so this checks
        // that the handler was destroyed during the frame after removeFromParent.
        Assert.True(scene.adHandler == null);
    }

    [Fact]
    public void J18_PlaySoundPlaysThatClip()
    {
        Load();
        scene.sound.PlaySound(7);
        Assert.Equal("Sound clip7", Host.Log.Last());
    }
}
