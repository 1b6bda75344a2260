/*
 * Kicks the leg while the red fire signal is on: each frame it sets the leg's spin to
 * angularVelocityOfLegOnKick and removes 5% of that from the parent's spin.
 */
using UnityEngine;

public class LeftPlayer_FrontLeg : MonoBehaviour
{

    private Rigidbody2D rb2D;
    public float angularVelocityOfLegOnKick = 100;
    // Use this for initialization
    void Start()
    {
        rb2D = gameObject.GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        if (GotSignal())
        {
            rb2D.angularVelocity = angularVelocityOfLegOnKick;
            transform.gameObject.transform.parent.gameObject.GetComponent<Rigidbody2D>().angularVelocity -= angularVelocityOfLegOnKick * 0.05f;
        }
    }

    
    bool GotSignal()
    {
        return InputManager.instance.GetRedInputForFire();
    }
}
