/*
 * Fires a bullet along spawnPoint's right axis, shows a muzzle particle, and resolves the hit with
 * a raycast that ignores layer 8 and the shooter's own hierarchy. A hit body's velocity is
 * replaced rather than pushed, and a blood effect is spawned facing the surface normal.
 */
using UnityEngine;

public class GunControllerPlayer : MonoBehaviour
{
    public static GunControllerPlayer _instance;
    public Rigidbody2D rbBullet;
    public Transform spawnPoint;
    public ParticleSystem bloodParticle;
    public ParticleSystem fireParticle;
    public float forwardSpeed = 500f;
    public float rayLength = 500f;
    public float destroyAfterTime = 1.5f; // destroy the bullet after x seconds 
    public float destroyParticleAfterTime = 0.3f;
    public float hitForce = 55f;

    private int layerMask = (1 << 8);
    void Awake()
    {
        _instance = this;
    }

    void Start()
    {
        // Inverting the layer 8 bit makes the mask match every other layer; Fire relies on Start
        // having run.
        layerMask = ~layerMask;
        fireParticle.Stop();
        bloodParticle.Stop();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void Fire()
    {
          Rigidbody2D rbClone;
          ParticleSystem particleObj;
          rbClone = Instantiate(rbBullet, spawnPoint.position, spawnPoint.rotation);
          rbClone.velocity = rbClone.transform.right * forwardSpeed;
          particleObj = Instantiate(fireParticle, spawnPoint.position, Quaternion.identity);
          particleObj.Play();
          Destroy(particleObj.gameObject, destroyParticleAfterTime);
          RaycastHit2D hit = Physics2D.Raycast(spawnPoint.position, spawnPoint.right, rayLength, layerMask);
       
        if (hit.collider != null && hit.collider.GetComponent<Rigidbody2D>() != null)
        {
            if(hit.collider.transform.root != gameObject.transform.root)
            {
                // Setting velocity discards the target's own motion. With hitForce 55 and a parent
                // facing +x, the result is (110, 13.75). This line needs the gun to have a parent
                // transform.
                hit.transform.gameObject.GetComponent<Rigidbody2D>().velocity =  (2*gameObject.transform.parent.right + new Vector3(0 , 0.25f , 0)) * hitForce;
                Quaternion rotation = Quaternion.FromToRotation(Vector2.up, hit.normal);
                ParticleSystem blood = Instantiate(bloodParticle, hit.point, rotation);
                blood.Play();
                Destroy(blood.gameObject, .4f);
            }
        }
        Destroy(rbClone.gameObject, destroyAfterTime);
    }
}
