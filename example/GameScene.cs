// The game's scene, built in code as the engine would load it (scenes are not written), and the
// two fighter prefabs, registered as Resources. Art is blank placeholders. The tests build the
// same scene through Build().
using AudienceNetwork;
using UnityEngine;
using UnityEngine.UI;

public class GameScene
{
    /// <summary>
    /// Each tag is used with an "L" or "R" prefix to name and tag one gun per fighter, e.g.
    /// "LBazuka". The index also picks the gun's sound, 21 + i, so the four guns use clips 21 to
    /// 24. RightPlayer_BackLeg searches the "R" tags in this same order and takes the first one it
    /// finds.
    /// </summary>
    public static readonly string[] GunTags = { "GwithTrail", "GwithoutTrail", "Bazuka", "ThrowAxe" };

    /// <summary>
    /// Filled in by Make, so that Program and the tests can reach the scene's objects and
    /// components without searching for them.
    /// </summary>
    public GameObject ball, ground, menu, coinPanel, storePanel, rateUsPanel, removeAdsPanel;
    public GameObject[] backgroundObjects;
    public Camera mainCamera;
    public Text scoreBoard;
    public GameManager gameManager;
    public InputManager input;
    public SoundManager sound;
    public CoinManager coins;
    public BackgroundChanger backgrounds;
    public GameDataUniversalPlugin gameData;
    public Purchaser purchaser;
    public AdHandler adHandler;
    public AchievementPopUp achievementPopUp;
    public RateUsPopUp rateUs;
    public RemoveAdsPopUp removeAds;
    public GoalsAchievement goals;
    public OnFireAchievement onFire;

    public static GameScene Build()
    {
        var scene = new GameScene();
        // Host.Load runs Make while loading and wakes the root trees only afterwards, so every
        // reference set in Make is in place before any Awake runs.
        Host.Load(scene.Make);
        return scene;
    }

    void Make()
    {
        // Tagged MainCamera so that Camera.main finds it. CameraZoomIn reads this position, (0,
        // 2), and the camera's size in Awake as the view it zooms back to.
        GameObject camera = Make("Main Camera", null, 0, 2);
        camera.tag = "MainCamera";
        mainCamera = camera.AddComponent<Camera>();
        CameraZoomIn zoom = camera.AddComponent<CameraZoomIn>();

        // The ball, at (0, 3), also carries the GameManager, which is given the zoom and the
        // scoreboard. The scoreboard starts at "0 - 0", and Program waits for it to read "1 - 0".
        ball = Make("Ball", null, 0, 3);
        ball.AddComponent<Rigidbody2D>();
        ball.AddComponent<CircleCollider2D>();
        scoreBoard = Label("ScoreBoard", null, "0 - 0");
        gameManager = ball.AddComponent<GameManager>();
        gameManager.cameraZoomIn = zoom;
        gameManager.scoreBoard = scoreBoard;
        ground = Make("Ground", null, 0, -2);
        // RightPlayer_BackLeg lets the right fighter jump only while its back leg touches an
        // object with this tag.
        ground.tag = "Ground";
        input = Make("InputManager").AddComponent<InputManager>();

        GameObject soundObject = Make("SoundManager");
        sound = soundObject.AddComponent<SoundManager>();
        sound.audioSource = soundObject.AddComponent<AudioSource>();
        // PlaySound indexes this array directly, so valid indices are 0 to 24. Each clip's name,
        // "clip" plus its index, is what the log shows when the clip plays.
        sound.clips = new AudioClip[25];
        for (int i = 0; i < sound.clips.Length; i++) sound.clips[i] = new AudioClip { name = "clip" + i };

        coinPanel = Make("CoinPanel");
        coins = Make("CoinManager").AddComponent<CoinManager>();
        coins.coinsText = Label("CoinsText", coinPanel, "");
        coins.coin = Make("Coin").AddComponent<Image>();
        coins.coin.enabled = false;

        MakeBackgrounds();

        gameData = Make("GameData").AddComponent<GameDataUniversalPlugin>();
        Make("Ratting").AddComponent<NewPlistRatting>();
        Make("Notifications").AddComponent<MyLocalNotifications>();
        purchaser = Make("Purchaser").AddComponent<Purchaser>();
        Make("Ads").AddComponent<AdsMonetization>();
        adHandler = Make("AdHandler").AddComponent<AdHandler>();

        menu = Make("Menu");
        // One assignment makes the hidden store panel, keeps it in storePanel and hands it to the
        // StoreManager, whose EnableStoreManager shows it. The rate-us and remove-ads pop-ups get
        // their own hidden panels the same way.
        Make("StoreManager").AddComponent<StoreManager>().store = storePanel = Panel("StorePanel");
        rateUs = Make("RateUs").AddComponent<RateUsPopUp>();
        rateUs.store = rateUsPanel = Panel("RateUsPanel");
        removeAds = Make("RemoveAds").AddComponent<RemoveAdsPopUp>();
        removeAds.store = removeAdsPanel = Panel("RemoveAdsPanel");
        // The panel is its own pop-up object. It also holds the Animator and, as children, the two
        // achievement entries.
        GameObject achievementPanel = Make("AchievementPopUp");
        achievementPopUp = achievementPanel.AddComponent<AchievementPopUp>();
        achievementPopUp.popUp = achievementPanel;
        achievementPopUp.achievementAnimator = achievementPanel.AddComponent<Animator>();

        // A goal-count achievement: 10 goals and 50 coins on unlock. Its text labels, complete and
        // incomplete markers and collect button are children of its object.
        GameObject goalsObject = Make("GoalsAchievement", achievementPanel);
        goals = goalsObject.AddComponent<GoalsAchievement>();
        goals.totalGoals = 10;
        goals.coinsToBeGivenOnUnlock = 50;
        goals.goalsTag = "Kills";
        goals.achievementTag = "KillsAchievement";
        goals.currentGoalsText = Label("Goals", goalsObject, "");
        goals.totalCoinsText = Label("Reward", goalsObject, "");
        goals.complete = Make("Complete", goalsObject);
        goals.incomplete = Make("Incomplete", goalsObject);
        goals.collect = Make("Collect", goalsObject).AddComponent<Button>();

        // Built like the goals entry, but with no goal count, goal tag or goals text, and 30 coins
        // on unlock.
        GameObject onFireObject = Make("OnFireAchievement", achievementPanel);
        onFire = onFireObject.AddComponent<OnFireAchievement>();
        onFire.coinsToBeGivenOnUnlock = 30;
        onFire.achievementTag = "OnFire";
        onFire.totalCoinsText = Label("Reward", onFireObject, "");
        onFire.complete = Make("Complete", onFireObject);
        onFire.incomplete = Make("Incomplete", onFireObject);
        onFire.collect = Make("Collect", onFireObject).AddComponent<Button>();

        // The bullet object is taken out of the scene, so it is neither woken nor simulated. All
        // eight guns share it as their bullet.
        Rigidbody2D bullet = Host.Asset(Make("Bullet").AddComponent<Rigidbody2D>());
        // Register takes each fighter out of the scene and files it under this name, so
        // Resources.Load("LeftForward") or Resources.Load("RightForward") returns that fighter's
        // body. The names match the bodies' own names.
        Host.Register("LeftForward", Fighter(true, bullet));
        Host.Register("RightForward", Fighter(false, bullet));
    }

    void MakeBackgrounds()
    {
        GameObject changer = Make("Backgrounds");
        backgrounds = changer.AddComponent<BackgroundChanger>();
        // Three backgrounds, each given the range 50 * i to 50 * i + 49: background 0 gets 0 to
        // 49, background 1 gets 50 to 99, and background 2 gets 100 to 149.
        backgroundObjects = new GameObject[3];
        backgrounds.bgPrecedenceOrder = new BackgroundPrecedence[3];
        for (int i = 0; i < 3; i++)
        {
            backgroundObjects[i] = Make("Background" + i, changer);
            backgrounds.bgPrecedenceOrder[i] = new BackgroundPrecedence { bg = backgroundObjects[i], minRangeProb = 50 * i, maxRagneProb = 50 * i + 49 };
        }
        backgrounds.backgrounds = backgroundObjects;
        // The crate and the axe are taken out of the scene like prefabs. The spawner ranges give
        // the crate 0 to 99 and the axe 100 to 142.
        GameObject crate = Host.Asset(Make("Crate"));
        crate.AddComponent<Rigidbody2D>();
        GameObject axe = Host.Asset(Make("Axe"));
        axe.AddComponent<AxeRotation>();
        axe.AddComponent<Rigidbody2D>();
        backgrounds.SpawnerObjects = new[]
        {
            new ObstacleSpawner { spawnObject = crate, minRangeProbability = 0, maxRangeProbability = 99 },
            new ObstacleSpawner { spawnObject = axe, minRangeProbability = 100, maxRangeProbability = 142 },
        };
        // Where spawned obstacles start: 8 above the origin, as a child of the changer.
        backgrounds.spawnPoint = Make("SpawnPoint", changer, 0, 8).transform;
    }

    // A fighter stands at x = -5 (left) or +5 (right): body, head, two arms (the first holding the
    // four guns), back leg and front leg. Its guns aim at the ball's height; the left arm's aim for
    // the computer player is at body height.
    static GameObject Fighter(bool left, Rigidbody2D bullet)
    {
        // s mirrors every x offset. The left body sits at 5 * -1 = -5 and its arm at -4.5; the
        // right body sits at +5 and its arm at +4.5. Each arm is therefore on the side facing the
        // middle.
        float s = left ? -1 : 1;
        string side = left ? "L" : "R";
        // The right fighter's muzzles are turned 180 degrees about z so that they point along -x,
        // toward the left fighter. The left fighter's muzzles keep the default facing.
        Quaternion facing = Quaternion.Euler(0, 0, left ? 0 : 180);
        // The body is named as it is registered and tagged Player. With radius 1 it gets a
        // collider, as do the head and both legs.
        GameObject body = Part(left ? "LeftForward" : "RightForward", null, 5 * s, 0, 1);
        body.tag = "Player";
        GameObject head = Part("Head", body, 5 * s, 1.6f, 0.5f);
        head.AddComponent<ConstantForce2D>();
        head.AddComponent<HeadForce>();
        head.AddComponent<PlayerHead>();
        // A radius of 0 gives both arms no collider. The first arm, raised to y 2.5, holds the
        // guns; it and every gun are put on layer 8.
        GameObject arm = Part("Arm", body, 4.5f * s, 2.5f, 0);
        GameObject otherArm = Part("Arm2", body, 5.5f * s, 1, 0);
        arm.layer = 8;
        for (int i = 0; i < GunTags.Length; i++)
        {
            // Make sets world positions after parenting, so the gun sits at (4 * s, 3) wherever
            // the arm is. Its muzzle and flash both sit at (3.4 * s, 3).
            GameObject gunObject = Make(side + GunTags[i], arm, 4 * s, 3);
            gunObject.tag = side + GunTags[i];
            gunObject.layer = 8;
            GunController gun = gunObject.AddComponent<GunController>();
            gun.rbBullet = bullet;
            gun.spawnPoint = Make("Muzzle", gunObject, 3.4f * s, 3).transform;
            gun.spawnPoint.rotation = facing;
            gun.fireParticle = Make("Flash", gunObject, 3.4f * s, 3).AddComponent<ParticleSystem>();
            gun.bloodParticle = Make("Blood", gunObject).AddComponent<ParticleSystem>();
            gun.audioIndex = 21 + i;
            gun.transformType = left ? GunController.TransformType.left : GunController.TransformType.right;
        }
        GameObject backLeg = Part("BackLeg", body, 5.4f * s, -1.3f, 0.4f);
        GameObject frontLeg = Part("FrontLeg", body, 4.6f * s, -1.3f, 0.4f);
        // Gathered in this order so that the tuple assignments below map head, first arm, second
        // arm, back leg and front leg onto headObject, leftArm, rightArm, leftLeg and rightLeg,
        // for either side.
        SpriteRenderer[] parts = { head.GetComponent<SpriteRenderer>(), arm.GetComponent<SpriteRenderer>(),
            otherArm.GetComponent<SpriteRenderer>(), backLeg.GetComponent<SpriteRenderer>(), frontLeg.GetComponent<SpriteRenderer>() };
        // Only the left fighter gets the front-leg script, the arm-aiming script and the
        // BackLegSub child. Its aim point at (-3.5, 0.3) is near body height, below the guns at y
        // 3. A single LeftPlayer_BackLeg is shared by the player, the sub-leg and the aim.
        if (left)
        {
            LeftPlayer player = body.AddComponent<LeftPlayer>();
            player.backLeg = backLeg.AddComponent<LeftPlayer_BackLeg>();
            Make("BackLegSub", backLeg, 5.4f * s, -1.5f).AddComponent<LeftPlayer_BackLegsub>().backLeg = player.backLeg;
            frontLeg.AddComponent<LeftPlayer_FrontLeg>();
            LeftPlayer_ArmMovement aim = arm.AddComponent<LeftPlayer_ArmMovement>();
            aim.spawnPoint = Make("Aim", arm, 3.5f * s, 0.3f).transform;
            aim.leftplayer_backleg = player.backLeg;
            (player.headObject, player.leftArm, player.rightArm, player.leftLeg, player.rightLeg) = (parts[0], parts[1], parts[2], parts[3], parts[4]);
        }
        else
        {
            // The right fighter gets only its player script and the back-leg script that jumps and
            // fires on the blue inputs.
            RightPlayer player = body.AddComponent<RightPlayer>();
            player.backLeg = backLeg.AddComponent<RightPlayer_BackLeg>();
            (player.headObject, player.leftArm, player.rightArm, player.leftLeg, player.rightLeg) = (parts[0], parts[1], parts[2], parts[3], parts[4]);
        }
        return body;
    }

    // A body part: rigidbody, sprite and, with a radius, a circle collider.
    static GameObject Part(string name, GameObject parent, float x, float y, float radius)
    {
        GameObject part = Make(name, parent, x, y);
        part.AddComponent<Rigidbody2D>();
        part.AddComponent<SpriteRenderer>().sprite = new Sprite();
        // Only a positive radius adds a collider, so the two arms, with radius 0, have none. Every
        // part gets a blank sprite and its own Rigidbody2D.
        if (radius > 0) part.AddComponent<CircleCollider2D>().radius = radius;
        return part;
    }

    /// <summary>
    /// Made inactive, so the panel stays hidden until its manager's enable call activates it.
    /// </summary>
    static GameObject Panel(string name)
    {
        GameObject panel = Make(name);
        panel.SetActive(false);
        return panel;
    }

    static Text Label(string name, GameObject parent, string text)
    {
        Text label = Make(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// The parent is set before the position, and the position is a world position, so x and y
    /// place the object in the world whatever its parent. With no arguments the object is a root at
    /// the origin.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0)
    {
        var made = new GameObject(name);
        if (parent != null) made.transform.parent = parent.transform;
        made.transform.position = new Vector3(x, y, 0);
        return made;
    }
}
