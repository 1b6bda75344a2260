/*
 * Passes staying contacts from this collider on to the back leg.
 */
using UnityEngine;

public class LeftPlayer_BackLegsub : MonoBehaviour {

     public  LeftPlayer_BackLeg backLeg;

    private void OnCollisionStay2D(Collision2D coll)
    {
        backLeg.OnCollisionStay2D(coll);
    }
}
