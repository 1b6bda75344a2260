using UnityEngine;

/// <summary>
/// Skin and weapon setup for the left fighter; the jump force is kept on the back leg.
/// </summary>
public class LeftPlayer : MonoBehaviour
{

    public LeftPlayer_BackLeg backLeg;

    public SpriteRenderer headObject;
    public SpriteRenderer leftArm;
    public SpriteRenderer rightArm;
    public SpriteRenderer leftLeg;
    public SpriteRenderer rightLeg;

	public GunController[] WeaponTypes;

    public void SetJumpForce(float jumpForce)
    {
        backLeg.jumpForce = jumpForce;
    }

    public void AssignImages(Sprite head,Sprite body,Sprite arm,Sprite leg)
    {
		gameObject.GetComponent<SpriteRenderer>().sprite = body;
        headObject.sprite = head;
        leftArm.sprite = arm;
        rightArm.sprite = arm;
        leftLeg.sprite = leg;
        rightLeg.sprite = leg;
    }

	public void AssignWeapons(){
		WeaponTypes = GetComponentsInChildren<GunController> (); 
		foreach (GunController gun in WeaponTypes) {
			gun.gameObject.SetActive (false);
		}

		// The int Random.Range excludes its max, so the index is always below Length; with no guns
		// the index is out of range.
		WeaponTypes[Mathf.FloorToInt(Random.Range(0,WeaponTypes.Length))].gameObject.SetActive(true); 
	}

}
