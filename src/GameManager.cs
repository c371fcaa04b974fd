using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class GameManager : MonoBehaviour {


    public GameObject pnlGameOver;
    public GameObject pnlWin;
    public GameObject pnlStart;
    public GameObject PnlPlaying;
    Text txtGoal;
    public Text txtScore;
    public GameObject BallPrefab;

    // How many ball you need to complete
    public int NumberOfBallsInScene;
    public int TargetBalls;

    // Number of balls we've clicked
    public int CurrentBalls;
    
    //Set once the balls have been created
    bool GameStarted;

    //First click only
    bool Clicked;

    public int ActiveBalls;    
  
    // space for border colliders
    public Vector2 screenSize;

	// Use this for initialization
	void Start () {
        txtGoal = GameObject.Find("txtGoal").GetComponent<Text>();
        txtGoal.text = "Goal: " + TargetBalls + " / " + NumberOfBallsInScene;

        //Initially set to false
        Clicked = false;
	}
	
	// Update is called once per frame
	void Update () {
        //Once clicked and no explosion is active, decide the result
        if (Clicked && ActiveBalls <= 0) {
            // Winning needs at least TargetBalls balls caught in the chain.
            if (CurrentBalls >= TargetBalls) {
                GameWin();
            }
            else {
                GameOver();
            }            
        }

        //check if ball are clicked
        if (Input.GetButtonDown ("Fire1") && GameStarted && !Clicked) {
            
            //To add force, check only once
            Clicked = true;

            //Where was the main camera touched
            Vector3 mousePos = Input.mousePosition;

            //z value to 10 to spawn balls on the same plane as the ball
            mousePos.z = 10;

            //Convert the mousePos into a world position.
            Vector3 ballPos = Camera.main.ScreenToWorldPoint(mousePos);

            //Create the ball
            GameObject ball = Instantiate(BallPrefab, ballPos, Quaternion.identity);

            //Calls the first part of the trigger
            Ball ballScript = ball.GetComponent<Ball>();
            // The coroutine runs up to its first yield right here, so ActiveBalls is already above
            // zero before next frame's result check.
            ballScript.StartCoroutine("ChainHit");

            //Reduce the ball number
            CurrentBalls -= 1;    
        }
        txtScore.text = "Score: " + CurrentBalls + " / " + TargetBalls;
	}

    public void CreateBalls () {
        //Start the game
        pnlStart.SetActive(false);

        //Init the screensize var
        screenSize.x = Vector2.Distance(Camera.main.ScreenToWorldPoint (new Vector2 (0,0)), Camera.main.ScreenToWorldPoint (new Vector2 (Screen.width,0))) * 0.5f;
        screenSize.y = Vector2.Distance(Camera.main.ScreenToWorldPoint (new Vector2 (0,0)), Camera.main.ScreenToWorldPoint (new Vector2 (0,Screen.height))) * 0.5f;

        // Must follow the screenSize lines, since border sizes and positions read them.
        GenerateColliders();

        //Create the balls into the scene
        for(int i = 0; i < NumberOfBallsInScene; i++) {

            float posX = Random.Range (-screenSize.x, screenSize.x);
            float posY = Random.Range (-screenSize.y, screenSize.y);

            Vector3 SpawnPos = new Vector3(posX, posY, 0.0f);
            Instantiate(BallPrefab , SpawnPos, transform.rotation);

        }

        //Set the game to start and continue
        GameStarted = true; 
        PnlPlaying.SetActive(true);

    }

    //Call after clicking balls to check if we have won or lost
    void GameOver () {
        pnlGameOver.SetActive(true);
        PnlPlaying.SetActive(false);
    }

    void GameWin () {
        pnlWin.SetActive(true);
        PnlPlaying.SetActive(false);
    }

    //We generate the colliders
    public void GenerateColliders () {
        Dictionary<string, Transform> borderList = new Dictionary<string, Transform>();        

        //We add 4 objects to the Transform Dic
        borderList.Add("T", new GameObject().transform);
        borderList.Add("B", new GameObject().transform);
        borderList.Add("R", new GameObject().transform);
        borderList.Add("L", new GameObject().transform);
        foreach (KeyValuePair<string, Transform> pair in borderList) {

            pair.Value.gameObject.AddComponent<BoxCollider2D>();
            pair.Value.name = pair.Key + " Collider";

            if(pair.Key == "L" || pair.Key == "R"){
                // Side walls are 1.5 units thick and span the full screen height.
                pair.Value.localScale = new Vector2(1.5f, screenSize.y * 2.0f);
            }
            else {
                pair.Value.localScale = new Vector2(screenSize.x * 2.0f, 1.5f);
            }
        }

        // Offset by half the thickness so the inner face sits on the screen edge. With
        // screenSize.x = 5, R is centred at 5.75.
        borderList["R"].position = new Vector2(screenSize.x + borderList["R"].localScale.x * 0.5f, 0f);
        borderList["L"].position = new Vector2(-screenSize.x - borderList["L"].localScale.x * 0.5f,0f);
        borderList["T"].position = new Vector2(0, screenSize.y + borderList["T"].localScale.y * 0.5f);
        borderList["B"].position = new Vector2(0, -screenSize.y - borderList["B"].localScale.y * 0.5f);
    }

    //Button control

    public void Restart() {
        //Restart the level.
        Application.LoadLevel(Application.loadedLevel);
        
    }
    public void NextLevel () {
        // Loads the scene after this one in build order.
        Application.LoadLevel(Application.loadedLevel + 1);
    }
    public void MainMenu() {
        // Loads the scene at build index 0.
        Application.LoadLevel(0);
    }

}
