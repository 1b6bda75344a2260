/*
 * Spins the arm and gives its parent a small opposite spin while the red fire-down signal is on.
 * In AI mode it also fires the arm's gun when a ray from spawnPoint hits another object tagged
 * Player.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LeftPlayer_ArmMovement : MonoBehaviour
{

	/// <summary>
	/// Holds whichever arm ran Start last.
	/// </summary>
	public static LeftPlayer_ArmMovement _instance;
    public Transform spawnPoint;
	public GunController gunController;
	public LeftPlayer_BackLeg leftplayer_backleg;
    private Rigidbody2D rb2D;
    public float angularVelocityOfLegOnKick = 100;
	public bool startFiringDelay;
    float nextFire = 1.0f;
    float fireRate = 0.55f;
    void Start()
    {
		_instance = this;
        rb2D = gameObject.GetComponent<Rigidbody2D>();
		gunController = this.transform.GetComponentInChildren<GunController> ();
		StartCoroutine(StartFiring ());
    }

	public IEnumerator StartFiring(){


		// AI firing stays off for 2.5 seconds after Start.
		yield return new WaitForSeconds (2.5f);
		startFiringDelay = true;

	}

    // Update is called once per frame
    void Update()
    {
        if (GotSignal())
        {
            rb2D.angularVelocity = angularVelocityOfLegOnKick;
            // The parent loses 5% of the kick speed, e.g. 5 degrees per second for the default
            // 100.
            transform.gameObject.transform.parent.gameObject.GetComponent<Rigidbody2D>().angularVelocity -= angularVelocityOfLegOnKick * 0.05f;
        }

		RaycastHit2D hit = Physics2D.Raycast(spawnPoint.position, spawnPoint.transform.right,500.0f);
		// No AI shot on a frame where the back leg fired; hits on this player's own hierarchy are
		// ignored.
		if (InputManager.instance.isCompAIEnabled && !leftplayer_backleg.firing && startFiringDelay && hit.collider != null &&  hit.collider.transform.root != this.gameObject.transform.root && hit.collider.tag == "Player" && Time.time > nextFire) {
			// The next AI shot is allowed 0.55 to 0.6 seconds later.
			nextFire = Time.time + Random.Range (fireRate, 0.6f);
			gunController.Fire ();
		}

    }

    bool GotSignal()
    {
        return InputManager.instance.GetRedInputForFireDown();
    }
}
