/*
 * Receives 2D collision-enter events on this object and ignores them.
 */
using UnityEngine;

public class LeftPlayerHeadShot : MonoBehaviour
{
	void OnCollisionEnter2D(Collision2D col)
    {
    }
}
