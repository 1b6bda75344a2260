/*
 * Fires a shot by spawning a bullet along spawnPoint's right axis, a muzzle particle and a sound,
 * then resolves the hit with a raycast rather than the bullet's collision. A hit body with a
 * Rigidbody2D from another hierarchy is knocked sideways: toward negative x for the right
 * transform type and positive x for the left. It also gets a blood effect facing the surface
 * normal.
 */
using UnityEngine;

public class GunController : MonoBehaviour
{
    public enum TransformType { left, right};
    public static GunController _instance;
    public Rigidbody2D rbBullet;
    public Transform spawnPoint;
    public ParticleSystem bloodParticle;
    public ParticleSystem fireParticle;
    public float forwardSpeed = 500f;
    public float rayLength = 500f;
    public float destroyAfterTime = 1.5f; // destroy the bullet after x seconds 
    public float destroyParticleAfterTime = 0.3f;
    public int audioIndex;
    public float hitForce = 55f;
    /// <summary>
    /// Only the layer 8 bit until Start inverts it; after that, the raycast hits every layer except
    /// 8.
    /// </summary>
    private int layerMask = (1 << 8);
    public TransformType transformType;
    
    void Awake()
    {
        _instance = this;
    }

    void Start()
    {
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
          SoundManager.instance.PlaySound(audioIndex);
          Debug.DrawRay(spawnPoint.position, spawnPoint.right* 50);
        if (hit.collider != null && hit.collider.GetComponent<Rigidbody2D>() != null)
        {
            // Comparing roots skips colliders that belong to the shooter's own hierarchy.
            if(hit.collider.transform.root != gameObject.transform.root)
            {
                if (transformType == TransformType.right)
                {
                    // The force is almost purely horizontal; with hitForce 55 it is (-55000, 55).
                    hit.collider.GetComponent<Rigidbody2D>().AddForce(new Vector2(-1000, 1) * hitForce);
                }
                if(transformType == TransformType.left)
                {
                    hit.collider.GetComponent<Rigidbody2D>().AddForce(new Vector2(1000, 1) * hitForce);
                }
                SoundManager.instance.PlaySound(20);
                Quaternion rotation = Quaternion.FromToRotation(Vector2.up, hit.normal);
                ParticleSystem blood = Instantiate(bloodParticle, hit.point, rotation);
                blood.Play();
                Destroy(blood.gameObject, .4f);
            }
        }
        // The bullet is removed after destroyAfterTime whether or not the ray hit anything.
        Destroy(rbClone.gameObject, destroyAfterTime);
    }
}
