using UnityEngine;

public class Push : MonoBehaviour
{
    Vector3 frontLegRotationAngle;
    public GameObject frontLeg;
    public GameObject backLeg;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {  
        if(Input.GetMouseButton(0)){
            // Holding the button sets upward velocity every frame, overriding gravity and whatever
            // velocity the body had.
            gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 25f);
            Debug.Log("Force Added");
        }
    }

    void HandleFrontLeg()
    {
       
    }

    void HandleBackLeg()
    {
        
    }
   
}
