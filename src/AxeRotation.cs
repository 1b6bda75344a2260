/*
 * Adds a torque of 3 on every physics step, spinning the Rigidbody2D.
 */
using UnityEngine;

public class AxeRotation : MonoBehaviour
{
    void FixedUpdate()
    {
        transform.GetComponent<Rigidbody2D>().AddTorque(3f);
    }
}
