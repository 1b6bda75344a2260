using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class MatchTests : GameTest
{
    [Fact]
    public void J1_LeftGoalScoresInSlowMotionZoomsAndStartsANewRound()
    {
        Load();
        Play();
        GameObject left = Game.leftForward;
        Assert.Equal(new Vector3(-5, 0, 0), left.transform.position);
        Assert.Equal(new Vector3(5, 0, 0), Game.rightForward.transform.position);
        Assert.Equal(15f, left.GetComponent<LeftPlayer>().backLeg.jumpForce);
        Assert.Equal(15f, Game.rightForward.GetComponent<RightPlayer>().backLeg.jumpForce);
        Assert.Equal(new Vector3(2.5f, 3, 0), scene.ball.transform.position);

        scene.ball.transform.position = new Vector3(17, 3, 0);
        Host.Frame();
        Assert.Equal("1 - 0", scene.scoreBoard.text);
        Assert.Equal(0.2f, Time.timeScale);
        Host.Run(1);
        Assert.True(scene.mainCamera.orthographicSize < 5);
        Assert.True(scene.mainCamera.transform.position.x > 0);
        Host.Run(4.1f);
        Assert.True(left == null);
        Assert.NotNull(Game.leftForward);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(5f, scene.mainCamera.orthographicSize);
        Assert.Equal(new Vector3(2.5f, 3, 0), scene.ball.transform.position);
        Assert.Equal(Vector2.zero, scene.ball.GetComponent<Rigidbody2D>().velocity);
    }

    [Fact]
    public void RightGoalOverTheBarResetScoresAndDestroyPlayers()
    {
        Load();
        Play();
        scene.ball.transform.position = new Vector3(-17, 3, 0);
        Host.Frame();
        Assert.Equal("0 - 1", scene.scoreBoard.text);
        Host.Run(5.1f);
        Assert.Equal(new Vector3(-2.5f, 3, 0), scene.ball.transform.position);

        // Over the bar: no point, no slow motion, only the kickoff side changes.
        scene.ball.transform.position = new Vector3(-17, 8, 0);
        Host.Frame();
        Assert.Equal("0 - 1", scene.scoreBoard.text);
        Assert.Equal(1f, Time.timeScale);
        Host.Run(1.1f);
        Assert.Equal(new Vector3(2.5f, 3, 0), scene.ball.transform.position);
        scene.ball.transform.position = new Vector3(17, 8, 0);
        Host.Run(1.1f);
        Assert.Equal("0 - 1", scene.scoreBoard.text);
        Assert.Equal(new Vector3(-2.5f, 3, 0), scene.ball.transform.position);

        Game.ResetScores();
        scene.ball.transform.position = new Vector3(17, 3, 0);
        Host.Frame();
        Assert.Equal("1 - 0", scene.scoreBoard.text);

        GameObject right = Game.rightForward;
        Game.DestroyAllPlayers();
        Host.Frame();
        Assert.False(Game.game);
        Assert.True(right == null);
    }

    [Fact]
    public void J2_ButtonsDriveTheGettersOnlyWhileTheMatchIsOn()
    {
        Load();
        InputManager input = scene.input;
        input.OnRedJumpDown();
        input.OnRedFireDown();
        input.OnBlueJumpDown();
        input.OnBlueFireDown();
        bool[] Getters() => new[] { input.GetRedInput(), input.GetRedInputForFire(), input.GetRedInputForFireDown(),
            input.GetBlueInput(), input.getBlueInputForFire(), input.getBlueInputForFireDown() };
        Assert.All(Getters(), Assert.True);
        Game.game = false;
        Assert.All(Getters(), Assert.False);
        Game.game = true;
        input.OnRedJumpUp();
        input.OnRedFireUp();
        input.OnBlueJumpUp();
        input.OnBlueFireUp();
        Assert.All(Getters(), Assert.False);
    }

    [Fact]
    public void GamePlayModeOneTurnsTheComputerOnAndTwoOff()
    {
        PlayerPrefs.SetInt("GamePlayMode", 1);
        Load();
        InputManager input = scene.input;
        Assert.True(input.isCompAIEnabled);
        input.OnBlueJumpDown();
        input.OnRedJumpDown();
        Assert.False(input.GetBlueInput());
        Host.SetMouse(true, new Vector2(0.9f * Screen.width, 100));
        Host.Frame();
        Assert.True(input.GetBlueInput());
        Host.SetMouse(true, new Vector2(0.3f * Screen.width, 100));
        Host.Frame();
        Assert.False(input.GetBlueInput());
        Assert.False(input.getBlueInputForFire());
        Host.SetMouse(false, new Vector2(0.3f * Screen.width, 100));
        Host.Frame();
        Assert.True(input.getBlueInputForFire());
        var red = new HashSet<bool>();
        for (int i = 0; i < 3000; i++)
        {
            Host.Frame();
            red.Add(input.GetRedInput());
        }
        Assert.Equal(2, red.Count);

        Host.Reset();
        PlayerPrefs.SetInt("GamePlayMode", 2);
        Assert.False(Load().input.isCompAIEnabled);
    }

    [Fact]
    public void J3_GroundContactWhileJumpIsHeldLaunchesTheFighter()
    {
        Load();
        Play();
        LeftPlayer_BackLeg leg = Game.leftForward.GetComponent<LeftPlayer>().backLeg;
        leg.transform.rotation = Quaternion.Euler(0, 0, 90);
        scene.input.OnRedJumpDown();
        Touch(leg);
        Near(new Vector2(-30, 15), Game.leftForward.GetComponent<Rigidbody2D>().velocity);

        RightPlayer_BackLeg rightLeg = Game.rightForward.GetComponent<RightPlayer>().backLeg;
        scene.input.OnBlueJumpDown();
        Touch(rightLeg);
        Near(new Vector2(0, 45), Game.rightForward.GetComponent<Rigidbody2D>().velocity);
    }

    [Fact]
    public void ASecondJumpNeedsTheJumpReleasedAndGround()
    {
        Load();
        Play();
        LeftPlayer_BackLeg leg = Game.leftForward.GetComponent<LeftPlayer>().backLeg;
        Rigidbody2D body = Game.leftForward.GetComponent<Rigidbody2D>();
        scene.input.OnRedJumpDown();
        leg.gameObject.SendMessage("OnCollisionStay2D", new Collision2D(scene.ball));
        Assert.Equal(Vector2.zero, body.velocity);
        Touch(leg);
        body.velocity = Vector2.zero;
        Host.Frame();
        Touch(leg.GetComponentInChildren<LeftPlayer_BackLegsub>());
        Assert.Equal(Vector2.zero, body.velocity);
        scene.input.OnRedJumpUp();
        Host.Frame();
        scene.input.OnRedJumpDown();
        Touch(leg.GetComponentInChildren<LeftPlayer_BackLegsub>());
        Near(new Vector2(0, 45), body.velocity);
    }

    [Fact]
    public void J4_RedFireShootsTheLeftGunAndPushesTheBall()
    {
        Load();
        Play();
        scene.input.OnRedFireDown();
        Host.Frame();
        Host.Frame();
        Near(new Vector2(1100, 1.1f), scene.ball.GetComponent<Rigidbody2D>().velocity);
        Assert.Equal(1, Count("Sound clip21"));
        Assert.Equal(1, Count("Sound clip20"));
        Assert.Equal(500, Host.Find("Bullet(Clone)").GetComponent<Rigidbody2D>().velocity.x, 2);
        Assert.True(Host.Find("Flash(Clone)").GetComponent<ParticleSystem>().isPlaying);
        GameObject blood = Host.Find("Blood(Clone)");
        Near(new Vector2(2, 3), blood.transform.position);
        Host.Run(2.5f);
        Assert.True(blood == null);
    }

    [Fact]
    public void GunsFireNoFasterThanFireRateAndNeverHitLayerEight()
    {
        Load();
        Play();
        scene.ball.layer = 8;
        scene.input.OnBlueFireDown();
        Host.Run(2.5f);
        Assert.Equal(3, Count("Sound clip21"));
        Assert.Equal(0, Count("Sound clip20"));
        Assert.Equal(Vector2.zero, scene.ball.GetComponent<Rigidbody2D>().velocity);
    }

    [Fact]
    public void J5_ComputerFiresAtTheOtherFighterFromTwoAndAHalfSeconds()
    {
        PlayerPrefs.SetInt("GamePlayMode", 1);
        Load();
        Play();
        scene.ball.transform.position = new Vector3(0, -10, 0);
        Game.leftForward.GetComponent<LeftPlayer>().backLeg.nextFire = 1e6f;
        var shots = new List<float>();
        while (Time.time < 5)
        {
            int before = Count("Sound clip21");
            Host.Frame();
            if (Count("Sound clip21") > before) shots.Add(Time.time);
        }
        Assert.True(shots.Count >= 3);
        Assert.True(shots[0] > 2.5f);
        for (int i = 1; i < shots.Count; i++)
            Assert.InRange(shots[i] - shots[i - 1], 0.55f, 0.62f);
    }

    [Fact]
    public void J6_RedFireSpinsArmAndFrontLegMouseKicksAndPushes()
    {
        Load();
        Play();
        LeftPlayer player = Game.leftForward.GetComponent<LeftPlayer>();
        scene.ball.transform.position = new Vector3(0, -10, 0);
        scene.input.OnRedFireDown();
        Host.Frame();
        Assert.Equal(100, player.leftArm.GetComponent<Rigidbody2D>().angularVelocity);
        Assert.Equal(100, player.rightLeg.GetComponent<Rigidbody2D>().angularVelocity);
        Assert.Equal(-10, Game.leftForward.GetComponent<Rigidbody2D>().angularVelocity);
        scene.input.OnRedFireUp();

        FrontLeg kick = player.rightLeg.gameObject.AddComponent<FrontLeg>();
        Rigidbody2D front = player.rightLeg.GetComponent<Rigidbody2D>(), back = player.leftLeg.GetComponent<Rigidbody2D>();
        kick.backLegRigidBody2D = back;
        Push push = Game.leftForward.AddComponent<Push>();
        front.angularVelocity = back.angularVelocity = 0;
        front.velocity = back.velocity = Vector2.zero;
        front.transform.rotation = Quaternion.identity;
        Host.SetMouse(true, Vector2.zero);
        // Four frames to one physics step: the kick is still one step's.
        Host.Run(0.02f, 0.005f);
        Near(new Vector2(1, 0), front.velocity);
        Near(new Vector2(-1, 0), back.velocity);
        Near(new Vector2(0, 25), Game.leftForward.GetComponent<Rigidbody2D>().velocity);

        front.transform.rotation = Quaternion.Euler(0, 0, 90);
        Host.SetMouse(false, Vector2.zero);
        Host.Frame();
        front.velocity = back.velocity = Vector2.zero;
        Host.Frame();
        Near(new Vector2(0, -0.1f), front.velocity);
        Near(new Vector2(0, 0.1f), back.velocity);
    }

    [Fact]
    public void J6_AxeTorqueHeadForceAndPlayerHead()
    {
        Load();
        GameObject axe = Object.Instantiate(scene.backgrounds.SpawnerObjects[1].spawnObject);
        Host.Run(0.1f);
        Assert.Equal(0.3f, axe.GetComponent<Rigidbody2D>().angularVelocity, 3);

        Game.StartGame();
        GameObject head = Game.leftForward.GetComponent<LeftPlayer>().headObject.gameObject;
        HeadForce headForce = head.GetComponent<HeadForce>();
        ConstantForce2D constant = head.GetComponent<ConstantForce2D>();
        headForce.maxForce = new Vector2(0, 10);
        Host.Frame();
        Near(new Vector2(0, 10), constant.force);
        head.transform.rotation = Quaternion.Euler(0, 0, 90);
        Host.Frame();
        Near(new Vector2(0, 20), constant.force);
        headForce.DisableHeadForce();
        Assert.False(constant.enabled);
        head.transform.rotation = Quaternion.identity;
        Host.Frame();
        Near(new Vector2(0, 20), constant.force);
        headForce.EnableHeadForce();
        Near(new Vector2(0, 10), constant.force);

        constant.enabled = false;
        Rigidbody2D headBody = head.GetComponent<Rigidbody2D>();
        headBody.velocity = Vector2.zero;
        Game.leftForward.transform.rotation = Quaternion.Euler(0, 0, 30);
        head.GetComponent<PlayerHead>().EnableHeadForce();
        Host.Frame();
        Near(new Vector2(9, 0), headBody.velocity);
        Host.Run(0.02f, 0.005f);
        Near(new Vector2(18, 0), headBody.velocity);
        head.GetComponent<PlayerHead>().DisableHeadForce();
        Host.Run(0.1f);
        Near(new Vector2(27, 0), headBody.velocity);
    }

    [Fact]
    public void J7_FighterSetupJumpForceImagesAndOneWeapon()
    {
        Load();
        Play();
        LeftPlayer left = Game.leftForward.GetComponent<LeftPlayer>();
        RightPlayer right = Game.rightForward.GetComponent<RightPlayer>();
        left.SetJumpForce(20);
        right.SetJumpForce(30);
        Assert.Equal(20f, left.backLeg.jumpForce);
        Assert.Equal(30f, right.backLeg.jumpForce);

        Sprite head = new Sprite(), body = new Sprite(), arm = new Sprite(), leg = new Sprite();
        right.AssignImages(head, body, arm, leg);
        Assert.Same(body, right.GetComponent<SpriteRenderer>().sprite);
        Assert.Same(head, right.headObject.sprite);
        Assert.Equal(new[] { arm, arm, leg, leg }, new[] { right.leftArm.sprite, right.rightArm.sprite, right.leftLeg.sprite, right.rightLeg.sprite });

        left.AssignWeapons();
        right.AssignWeapons();
        Assert.Equal(4, left.WeaponTypes.Length);
        Assert.Single(left.GetComponentsInChildren<GunController>());
        Assert.Single(right.GetComponentsInChildren<GunController>());
    }

    [Fact]
    public void J8_PlayerGunSetsTheHitBodysVelocityButNeverHitsItsHolder()
    {
        Load();
        Play();
        GunController held = Game.leftForward.GetComponentInChildren<GunController>();
        GunControllerPlayer gun = held.gameObject.AddComponent<GunControllerPlayer>();
        (gun.rbBullet, gun.spawnPoint, gun.fireParticle, gun.bloodParticle) = (held.rbBullet, held.spawnPoint, held.fireParticle, held.bloodParticle);
        Host.Frame();
        gun.Fire();
        Near(new Vector2(110, 13.75f), scene.ball.GetComponent<Rigidbody2D>().velocity);

        gun.spawnPoint.position = new Vector3(-3.4f, 0, 0);
        gun.spawnPoint.rotation = Quaternion.Euler(0, 0, 180);
        gun.Fire();
        Assert.Equal(Vector2.zero, Game.leftForward.GetComponent<Rigidbody2D>().velocity);
    }

    [Fact]
    public void J9_OneBackgroundAndObstaclesFromElevenSecondsForSevenSeconds()
    {
        Load();
        Assert.Single(scene.backgroundObjects, b => b.activeSelf);
        Host.Run(10.9f);
        GameObject Obstacle() => Host.Find("Crate(Clone)") ?? Host.Find("Axe(Clone)");
        Assert.Null(Obstacle());
        while (Obstacle() == null && Time.time < 12.6f) Host.Frame();
        GameObject obstacle = Obstacle();
        Assert.Equal(8, obstacle.transform.position.y);
        Assert.Equal(Mathf.Floor(obstacle.transform.position.x), obstacle.transform.position.x);
        Host.Run(6.9f);
        Assert.NotNull(obstacle);
        Host.Run(0.2f);
        Assert.True(obstacle == null);

        int last = scene.backgrounds.AvoidSameRepetition(0, 2);
        for (int i = 0; i < 20; i++)
            Assert.NotEqual(last, last = scene.backgrounds.AvoidSameRepetition(0, 2));
    }
}
