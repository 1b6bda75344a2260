using System.Linq;
using UnityEngine;
using Xunit;

// The tests share the engine's static state: one at a time, each from an empty stand-in.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest
{
    protected GameScene scene;

    protected GameTest()
    {
        Host.Reset();
        Host.Quiet = true;
    }

    protected GameManager Game => scene.gameManager;

    // The scene as example/ loads it, after its first frame.
    protected GameScene Load()
    {
        scene = GameScene.Build();
        Host.Frame();
        return scene;
    }

    // The Play button, then the fighters' first frame.
    protected void Play()
    {
        Game.StartGame();
        Host.Frame();
    }

    protected static int Count(string line) => Host.Log.Count(l => l == line);

    protected static void Near(Vector2 expected, Vector2 actual)
    {
        Assert.Equal(expected.x, actual.x, 2);
        Assert.Equal(expected.y, actual.y, 2);
    }

    protected void Touch(Component leg) => leg.gameObject.SendMessage("OnCollisionStay2D", new Collision2D(scene.ground));
}
