/*
 * Runs the rounds of a two-sided match and keeps the score, treating the object it sits on as the
 * ball. Each frame while game is true, it checks whether the ball has crossed ±groundLimit. Below
 * poalHeight that scores for one side and slows time to 0.2; above it, the crossing only decides
 * the restart side. StartGameDelayed then zooms the camera, updates the scoreboard, waits, and
 * calls StartNewGame, which destroys the players and respawns the two forwards through StartGame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    public static GameManager instance;
    public CameraZoomIn cameraZoomIn;
    public Text scoreBoard;
    private int leftPlayerScore;
    private int rightPlayerScore;
    public GameObject leftForward;
    public GameObject leftDefender;
    public GameObject rightForward;
    public GameObject rightDefender;
    public float forwardPushForce = 15f;
    public float defenderPushForce = 25f;
    [Tooltip("Value between 0 and groundLimit.")]
    public float forwardX = 5f;
    [Tooltip("Value between 0 and groundLimit.")]
    public float defenderX = 13f;
    public float groundLimit = 16f;
    public float poalHeight = 7f;
    [HideInInspector]
    public bool game = true;
    private Vector3 gameObjectPosition;
    /// <summary>
    /// Read in AssignValues: true restarts the ball at +forwardX/2, false at -forwardX/2.
    /// </summary>
    private bool winner = true;  //left = true, right = false



    void Awake()
    {
        if(instance == null)
        {
            Debug.Log("Assigning Instance");
            instance = this;
        }
        else
        {
            // The duplicate only logs; it stays alive and instance keeps the first manager.
            Debug.LogError("GameManager instance already exists in the scene");
        }

    }
    // Update is called once per frame
    private void Update()
    {
        if (game)
        {
            CheckIfGameOver();
        }
    }

    private void CheckIfGameOver()
    {
        gameObjectPosition = gameObject.transform.position;
        if (gameObjectPosition.x > groundLimit )
        {
            if(gameObjectPosition.y < poalHeight)
            { 
                //left team wins
                winner = true;
                Time.timeScale = .2f;
                leftPlayerScore++;
            }
            else
            {
                // No point is scored here; winner only picks the restart side.
                winner = false;
            }
            // Clearing game first stops Update from running the check and starting the coroutine
            // again on the following frames.
            game = false;
            StartCoroutine(StartGameDelayed());
        }
        else if(gameObjectPosition.x < -groundLimit)
        {
            if (gameObjectPosition.y < poalHeight)
            { 
                //right team wins
                winner = false;
                Time.timeScale = .2f;
                rightPlayerScore++;
            }
            else
            {
                winner = true;
            }
            game = false;
            StartCoroutine(StartGameDelayed());
        }
    }

    private void StartNewGame()
    {
        DestroyAllPlayers();
        StartGame();
    }

    IEnumerator StartGameDelayed()
    {
        cameraZoomIn.StartZoomIn(this.gameObject.transform.position);
        scoreBoard.text = leftPlayerScore.ToString() + " - " + rightPlayerScore.ToString();
        // WaitForSeconds uses scaled time, so after a goal (timeScale 0.2) this lasts about 5 real
        // seconds, and otherwise about 1.
        yield return new WaitForSeconds(1f);
        Time.timeScale = 1f;
        StartNewGame();
    }

    public void StartGame()
    {
        game = true;
        Time.timeScale = 1f;
        
        LoadNewPlayers();
        AssignValues();
    }

    private void AssignValues()
    {
        // Must run after LoadNewPlayers, which replaces these fields with the new forwards; the
        // defender fields are never reassigned.
        leftForward.GetComponent<LeftPlayer>().SetJumpForce(forwardPushForce);
        rightForward.GetComponent<RightPlayer>().SetJumpForce(forwardPushForce);
        gameObject.transform.rotation = Quaternion.identity;
        if (winner)
        {
            // With forwardX 5, the ball restarts at (2.5, 3) and the forwards at x = -5 and 5.
            gameObject.transform.position = new Vector3(forwardX / 2, 3, 0);
        }
        else
        {
            gameObject.transform.position = new Vector3(-forwardX / 2, 3, 0);
        }
        // Clearing velocity and spin keeps the ball from carrying motion from the previous round.
        gameObject.transform.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        gameObject.transform.GetComponent<Rigidbody2D>().angularVelocity = 0;
        leftForward.transform.position = new Vector3(-forwardX, 0, 0);
        rightForward.transform.position = new Vector3(forwardX, 0, 0);
    }

    private void LoadNewPlayers()
    {
        leftForward = Instantiate(Resources.Load("LeftForward", typeof(GameObject))) as GameObject;
        rightForward = Instantiate(Resources.Load("RightForward", typeof(GameObject))) as GameObject;
    }

    public void DestroyAllPlayers()
    {
        // Stops goal checks until StartGame sets game back to true.
        game = false;
        if (leftForward)
            Destroy(leftForward);
        if (leftDefender)
            Destroy(leftDefender);
        if (rightForward)
            Destroy(rightForward);
        if (rightDefender)
            Destroy(rightDefender);
    }

    public void ResetScores()
    {
        leftPlayerScore = 0;
        rightPlayerScore = 0;
    }
}
