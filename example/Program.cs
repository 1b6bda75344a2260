// The start: does the engine's part (loads the scene built in code and runs its frames) and plays a
// short session as a player would, through the scene's own buttons and input. What the game logs
// is printed as it comes; lines starting with "==" are this program's.
using System;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        Say("Loading the scene");
        GameScene scene = GameScene.Build();
        // One frame of 0.02 s runs every behaviour's Start, then its FixedUpdate and Update,
        // before play begins.
        Host.Frame();

        Say("Play button");
        GameManager game = GameManager.instance;
        game.StartGame();
        Host.Frame();
        Say("Left fighter at " + game.leftForward.transform.position + ", right fighter at " + game.rightForward.transform.position + ", ball at " + scene.ball.transform.position);

        Say("Red fire held until a goal falls");
        scene.input.OnRedFireDown();
        // Gives up after at most 200 frames of 0.02 s, and stops as soon as the scoreboard reads
        // "1 - 0". The fire button is released either way.
        for (int i = 0; i < 200 && scene.scoreBoard.text != "1 - 0"; i++) Host.Frame();
        scene.input.OnRedFireUp();
        Say("Scoreboard " + scene.scoreBoard.text + ", ball at " + scene.ball.transform.position + ", time scale " + Time.timeScale);
        // Runs 25 frames of 0.02 s. The zoom lasts 2 * 0.4 s of game time and peaks at 0.4 s.
        Host.Run(0.5f);
        Say("Camera zoomed in on " + scene.mainCamera.transform.position + ", size " + scene.mainCamera.orthographicSize);
        GameObject oldLeft = game.leftForward;
        // Waits, for at most 500 frames, until GameManager holds a different left fighter, the
        // sign that the next round has begun.
        for (int i = 0; i < 500 && game.leftForward == oldLeft; i++) Host.Frame();
        Say("Next round at game time " + Time.time.ToString("F2") + ": ball at " + scene.ball.transform.position + ", time scale " + Time.timeScale + ", camera size " + scene.mainCamera.orthographicSize);

        Say("Blue jump while the right back leg touches the ground");
        Rigidbody2D right = game.rightForward.GetComponent<Rigidbody2D>();
        // Blue is held before the collision message is sent and released after it, because
        // RightPlayer_BackLeg jumps only while GetBlueInput is true and the leg touches the
        // Ground-tagged object. With the leg upright, its velocity becomes (2 * up + up) * 10 =
        // (0, 30).
        scene.input.OnBlueJumpDown();
        game.rightForward.GetComponent<RightPlayer>().backLeg.gameObject.SendMessage("OnCollisionStay2D", new Collision2D(scene.ground));
        scene.input.OnBlueJumpUp();
        Say("Right fighter's velocity " + right.velocity);

        Say("Coins button");
        scene.coins.TryPurchaseCoinsFromStore();
        Say("Store panel shown: " + scene.storePanel.activeSelf);

        Say("Remove-ads pop-up: buy");
        scene.removeAds.EnableStoreManager(scene.menu);
        scene.removeAds.OnMakePurchase();
        Say("Ads removed: " + (PlayerPrefs.GetString(SharedPref.RemoveAds) == "true"));

        Say("Rate-us pop-up: closed without rating");
        scene.rateUs.EnableStoreManager(scene.menu);
        scene.rateUs.DisableStoreManager();
        Say("Menu shown again: " + scene.menu.activeSelf);

        Say("App paused");
        Host.Pause(true);
        Say("App quit");
        // Quit calls OnApplicationQuit on the running behaviours and then PlayerPrefs.Save.
        // Host.Reset is never called here, so the settings are written to the file that the next
        // run reads back.
        Host.Quit();
    }

    static void Say(string line) => Console.WriteLine("== " + line);
}
