using UnityEngine;

/// <summary>
/// Mirror of LeftPlayer_BackLeg for the right fighter: it jumps and fires on the blue inputs.
/// </summary>
public class RightPlayer_BackLeg : MonoBehaviour
{
    public GunController gunController;
    public float nextFire;
    public float jumpForce = 10;
    bool jumpable = true;
    public float fireRate = 1;

    // The gun is chosen by the first tag found in this order.
    static readonly string[] gunTags = { "RGwithTrail", "RGwithoutTrail", "RBazuka", "RThrowAxe" };

    void OnCollisionEnter2D(Collision2D coll)
    {
        OnCollisionStay2D(coll);
    }

    public void OnCollisionStay2D(Collision2D coll)
    {
        if (coll.gameObject.CompareTag("Ground") && jumpable && InputManager.instance.GetBlueInput())
        {
            transform.parent.GetComponent<Rigidbody2D>().velocity = (2 * transform.up + Vector3.up) * jumpForce;
            jumpable = false;
        }
    }

    void Update()
    {
        foreach (string gunTag in gunTags)
        {
            GameObject gun = GameObject.FindGameObjectWithTag(gunTag);
            if (gun)
            {
                gunController = gun.GetComponent<GunController>();
                break;
            }
        }

        if (!InputManager.instance.GetBlueInput())
            jumpable = true;

        if (Time.time > nextFire && InputManager.instance.getBlueInputForFire())
        {
            nextFire = Time.time + fireRate;
            gunController.Fire();
        }
    }
}
