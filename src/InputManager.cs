/*
 * Supplies jump and fire signals for a red and a blue player, and every getter returns false while
 * GameManager's game flag is off. With computer AI on, red signals come from kickAI and shootAI,
 * which Update re-rolls at random, and blue signals come from mouse button 0 tested against the
 * pointer's viewport x. With AI off, all signals come from flags that UI buttons set through the
 * On...Down and On...Up handlers.
 */
using UnityEngine;

public class InputManager : MonoBehaviour
{

	//Inputs for player 1 and 2 are separated using Camera Viewport. half screen width from left is player1 and remaining is player 2.
	
	public static InputManager instance;

	/// <summary>
	/// Set from the saved GamePlayMode in Awake: 1 turns it on, 2 turns it off, and any other value
	/// keeps the serialized value.
	/// </summary>
	public bool isCompAIEnabled;

	GameManager gameManager;

	/// <summary>
	/// Red AI jump and fire states; each keeps its value between re-rolls in Update and is forced
	/// false while no game runs.
	/// </summary>
	bool kickAI, shootAI;

	Transform football;

	/// <summary>
	/// Current state of the four on-screen buttons, read by the On...Down getters.
	/// </summary>
	public bool _isRedForJump, _isRedForFire, _isBlueForJump, _isBlueForFire;


	bool isJump, isFireRed;
	bool isJumpBlue, isFireBlue;

	void Awake(){
		// Only the first instance registers; a later one still runs but cannot be reached through
		// instance.
		if (instance == null) {
			instance = this;
		}
		int gameMode = PlayerPrefs.GetInt("GamePlayMode",0);
		if (gameMode == 1) {
			isCompAIEnabled = true;
		}
		else if (gameMode == 2) {
			isCompAIEnabled= false;
		}

	}


    public bool GetRedInput()
    {
        if (gameManager.game)
        {
            if (isCompAIEnabled)
            {
                return kickAI;
            }
            else
            {
				return OnRedDownForJump();
            }
        }
        else
        {
            return false;
        }
    }

	public bool GetRedInputForFire(){
		if (gameManager.game) {
			if (isCompAIEnabled) {
				return shootAI;
			} else {
				return OnRedDownForFire();
			}
		} else {
			return false;
		}
	}

	/// <summary>
	/// Returns the same values as GetRedInputForFire.
	/// </summary>
	public bool GetRedInputForFireDown(){
		if (gameManager.game) {
			if (isCompAIEnabled) {
				return shootAI;
			} else {
				return OnRedDownForFire();
			}
		} else {
			return false;
		}
	}

	public bool GetBlueInput(){
		if (gameManager.game) {
			Vector3 screenPos = Camera.main.ScreenToViewportPoint(Input.mousePosition);
			if (isCompAIEnabled) {
				// True while button 0 is held with viewport x strictly between 0.85 and 0.95; 0.9
				// counts, 0.95 does not.
				return (Input.GetMouseButton(0) && (screenPos.x > 0.85f && screenPos.x <0.95f) );
			} else {
				return OnBlueDownForJump(); 
			}
		} else {
			return false;
		}
	}
	public bool getBlueInputForFire(){
		if (gameManager.game) {
			Vector3 screenPos = Camera.main.ScreenToViewportPoint(Input.mousePosition);
			if (isCompAIEnabled) {
				// True only on the frame button 0 is released with x in (0, 0.5].
				return (Input.GetMouseButtonUp (0) && (screenPos.x > 0.0f && screenPos.x <= 0.5f));
			} else {
				return OnBlueDownForFire();
			}
		} else {
			return false;
		}
	}
	public bool getBlueInputForFireDown(){
		if (gameManager.game) {
			Vector3 screenPos = Camera.main.ScreenToViewportPoint(Input.mousePosition);
			if (isCompAIEnabled) {
				// Held variant of the left-half test above.
				return (Input.GetMouseButton(0) && (screenPos.x > 0.0f && screenPos.x <= 0.5f));
			} else {
				return OnBlueDownForFire();
			}
		} else {
			return false;
		}
	}

	void Start(){
		// Read in Start, not Awake, so GameManager has set its instance first; if it stays
		// null the getters throw.
		gameManager = GameManager.instance;
		if (gameManager == null) {
			Debug.LogError ("Game Manager instance is still null");
		}
	}

	void Update ()
	{
	
		if (gameManager.game) {
			// Each frame has a 20% chance to re-roll, and a re-roll gives true 5% of the time, so
			// kickAI holds its value about five frames on average and is rarely true.
			if (isCompAIEnabled && randomBool (0.2f)) {
				kickAI = CheckForNewStrategy ();
			}
		} 
		else {
			kickAI = false;
		}


		if (gameManager.game) {
			// Same scheme with a 41% re-roll chance, so shootAI changes more often than kickAI.
			if (isCompAIEnabled && randomFireBool (0.41f)) {
				shootAI = CheckForNewFireStrategy ();
			}
		} 
		else {
			shootAI = false;
		}
	}

	bool CheckForNewStrategy(){
		return randomBool (0.05f);
	}

	bool randomBool (float trueProbability)
	{
		// Random.value spans 0 to 1 inclusive, so 0.05 gives true about 5% of the time.
		float randomValue = Random.value;
		if (trueProbability >= randomValue ) {
			return true;
		} else {
			return false;
		}
	}


	bool CheckForNewFireStrategy(){
		return randomFireBool (0.05f);
	}

	bool randomFireBool (float trueProbability)
	{
		float randomValue = Random.Range(0.0f, 1.0f);
		if (trueProbability >= randomValue ) {
			return true;
		} else {
			return false;
		}
	}

	//for Mobile buttons
	public bool OnRedDownForJump(){
		return _isRedForJump;
	}

	/// <summary>
	/// Down and up handlers come in pairs; if only the down handler is wired, the flag stays true.
	/// </summary>
	public void OnRedJumpDown(){
		isJump = true;
		_isRedForJump = isJump;
	}

	public void OnRedJumpUp(){
		isJump = false;
		_isRedForJump = isJump;
	}

	public bool OnRedDownForFire(){
		return _isRedForFire;
	}

	public void OnRedFireDown(){
		isFireRed =true;
		_isRedForFire = isFireRed;
	}

	public void OnRedFireUp(){
		isFireRed = false;
		_isRedForFire = isFireRed;
	}

	public bool OnBlueDownForJump(){
		return _isBlueForJump;
	}

	public void OnBlueJumpDown(){
		isJumpBlue = true;
		_isBlueForJump = isJumpBlue;
	}

	public void OnBlueJumpUp(){
		isJumpBlue = false;
		_isBlueForJump = isJumpBlue;
	}

	public bool OnBlueDownForFire(){
		return _isBlueForFire;
	}

	public void OnBlueFireDown(){
		isFireBlue = true;
		_isBlueForFire = isFireBlue;
	}

	public void OnBlueFireUp(){
		isFireBlue = false;
		_isBlueForFire = isFireBlue;
	}

}
