/*
 * Keeps the head upright by pushing it along its right vector in proportion to the parent's tilt,
 * once per physics step while enabled. The force coroutine is created in Start, and the flag
 * prevents starting or stopping it twice.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerHead : MonoBehaviour
{
    private Rigidbody2D rb2D;
    private IEnumerator coroutineForce;
    private bool headForceEnabled=false;
    
    public float stabilityForce = 15;
    // Use this for initialization
    void Start()
    {
        rb2D = gameObject.GetComponent<Rigidbody2D>();
        coroutineForce = UpdateForce();
    }

    public void DisableHeadForce()
    {
        if (headForceEnabled)
        {
            headForceEnabled = false;
            StopCoroutine(coroutineForce);
        }
    }
    
    public void EnableHeadForce()
    {
        if(!headForceEnabled)
        {
            headForceEnabled = true;
            StopCoroutine(coroutineForce);
            // The same enumerator resumes its loop; the tilt is read again each step, so this
            // behaves like a fresh start.
            StartCoroutine(coroutineForce);
        }
    }

    IEnumerator UpdateForce(){
        while(true){
            float rotationInZ = this.gameObject.transform.parent.localEulerAngles.z;
            Vector3 clockwiseDir = this.gameObject.transform.right;

            clockwiseDir.Normalize();
            // Maps the angle to a signed tilt: 30 gives 30 times stabilityForce, 330 gives -30
            // times stabilityForce, and exactly 0 or 180 pushes nothing.
            if(rotationInZ>0 && rotationInZ<180)
            {
                rb2D.AddForce((rotationInZ)*stabilityForce*clockwiseDir);
            }else if(rotationInZ>180 && rotationInZ<360)
            {
                rb2D.AddForce((rotationInZ-360)*stabilityForce*clockwiseDir);
            }
            
            yield return new WaitForFixedUpdate();
        }
    }
}
