/*
 * Controls jumping and firing for the red player's back leg. A jump starts on ground contact while
 * the red jump signal is on, then stays locked until the signal is released. Firing follows the
 * red fire signal, limited by fireRate, through whichever tagged weapon the scene contains.
 */
using System;
using UnityEngine;

public class LeftPlayer_BackLeg : MonoBehaviour
{

    public GunController gunController;
    public float nextFire;
    public float jumpForce = 10;
    bool jumpable = true;
	public bool firing;
    bool fire =true;
    public float fireRate = 1;

    void OnCollisionEnter2D(Collision2D coll)
    {
        // Entry contact takes the same path as staying contact, so a jump can start on the first
        // touching frame.
        OnCollisionStay2D(coll);
    }

    public void OnCollisionStay2D(Collision2D coll)
    {
        if (coll.gameObject.CompareTag("Ground") && jumpable && GotSignal())
        {
            // Sets the parent's velocity to twice the leg's up vector plus world up, times
            // jumpForce; an upright leg gives (0, 3) times jumpForce, e.g. (0, 30) by default.
            transform.gameObject.transform.parent.gameObject.GetComponent<Rigidbody2D>().velocity = (2 * transform.gameObject.transform.up + (new Vector3(0, 1, 0))) * jumpForce;
            jumpable = false;
        }
    }

    void Update()
    {

        try
        {
            // Tags are checked in this order each frame and the first match wins; if none matches,
            // the previous gunController stays, and lookup exceptions are caught and dropped.
            if (GameObject.FindGameObjectWithTag("LGwithTrail")){
                gunController = GameObject.FindGameObjectWithTag("LGwithTrail").GetComponent<GunController>();
            }
            else if (GameObject.FindGameObjectWithTag("LGwithoutTrail")){
                gunController = GameObject.FindGameObjectWithTag("LGwithoutTrail").GetComponent<GunController>();
            }
            else if (GameObject.FindGameObjectWithTag("LBazuka")){
                gunController = GameObject.FindGameObjectWithTag("LBazuka").GetComponent<GunController>();
            }
			else if (GameObject.FindGameObjectWithTag("LThrowAxe")){
				gunController = GameObject.FindGameObjectWithTag("LThrowAxe").GetComponent<GunController>();
			}


        }
        catch (Exception)
        {

        }

        // Releasing jump re-arms the next jump.
        if ( ! GotSignal() )
            jumpable = true;

        if (Time.time > nextFire && GotFireSignal())
        {
            nextFire = Time.time + fireRate;
            gunController.Fire();
			// firing stays true for one frame only, and the arm skips its AI shot on that frame.
			firing = true;
        }
		else {
			firing = false;
		}
    }

    bool GotSignal()
    {
        return InputManager.instance.GetRedInput();
    }

    bool GotFireSignal()
    {
        return InputManager.instance.GetRedInputForFire();
    }
}
