/*
 * Swings a leg with the left mouse button. While it is held and the local z angle is below 85 or
 * above 300 degrees, the leg is pushed along its right axis with kickForce and the back leg the
 * opposite way. When the button is released and the angle is between 20 and 300, it is pulled back
 * at a tenth of that force.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
public class FrontLeg : MonoBehaviour
{
    private Rigidbody2D rb2D;
    public bool leftTeam = true;
    public float kickForce = 50f;
    public Rigidbody2D backLegRigidBody2D;

    bool GotSignal()
    {
        return Input.GetMouseButton(0);
    }

    private void Start()
    {
        rb2D = gameObject.GetComponent<Rigidbody2D>();
    }

    // FixedUpdate runs once per physics step, so the force does not grow with the frame rate.
    private void FixedUpdate()
    {
        if ((GotSignal() && (gameObject.transform.localEulerAngles.z < 85 || gameObject.transform.localEulerAngles.z > 300)))
        {
            Vector2 forceVec = gameObject.transform.right;
            // Dividing by the magnitude makes the direction unit length, so the push is exactly
            // kickForce.
            Vector2 forcePerpVec = kickForce * forceVec / forceVec.magnitude;
            rb2D.AddForce(forcePerpVec);
            backLegRigidBody2D.AddForce(-forcePerpVec);
        }
        else if ((!GotSignal() && gameObject.transform.localEulerAngles.z > 20 && gameObject.transform.localEulerAngles.z < 300))
        {
            Vector2 forceVec = -gameObject.transform.right;
            Vector2 forcePerpVec = .1f * kickForce * forceVec / forceVec.magnitude;
            rb2D.AddForce(forcePerpVec);
            backLegRigidBody2D.AddForce(-forcePerpVec);
        }
    }
}
