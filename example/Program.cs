// The engine's host part: builds the levels, presses buttons and taps as its words say, and prints what is seen.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class Program {
    //The loaded level's buttons, by word
    static Dictionary<string, Action> buttons;

    public static void Main (string[] args) {
        // Outside a frame the load clears the level at once, so the first frame below builds the
        // menu.
        Application.LoadLevel(0);
        Frames(1);
        for (int i = 0; i < args.Length; i++) {
            string word = args[i];
            // A click takes the next two words as screen x and y; without both it is looked up as
            // a button and skipped.
            if (word == "click" && i + 2 < args.Length) {
                Input.mousePosition = new Vector3(float.Parse(args[++i]), float.Parse(args[++i]), 0);
                // The press lasts one frame.
                Input.buttonDown = "Fire1";
            }
            else if (buttons.ContainsKey(word)) buttons[word]();
            else {
                Console.WriteLine(word + ": no such button here, skipped");
                continue;
            }
            // 1000 frames of 0.02 s give the level 20 s to settle before it is shown.
            Frames(1000);
            Show(word);
        }
    }

    //Runs frames of 0.02 s, building the loaded level once a load has cleared it
    public static void Frames (int count) {
        for (int i = 0; i < count; i++) {
            if (Application.objects.Count == 0) Build();
            Application.Frame(0.02f);
        }
    }

    static void Build () {
        if (Application.loadedLevel == 0) {
            MainMenuManager menu = new GameObject { name = "MainMenu" }.AddComponent<MainMenuManager>();
            buttons = new Dictionary<string, Action> { { "fb", menu.btnFB }, { "tw", menu.btnTW }, { "gp", menu.btnGP }, { "play", menu.NextLevel } };
            return;
        }
        // Must be named Main Camera for Camera.main; at x and y 0 the screen middle, (400, 240),
        // maps to world (0, 0).
        new GameObject { name = "Main Camera" }.AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);
        GameManager GM = new GameObject { name = "GameManager" }.AddComponent<GameManager>();
        buttons = new Dictionary<string, Action> { { "start", GM.CreateBalls }, { "restart", GM.Restart }, { "next", GM.NextLevel }, { "menu", GM.MainMenu } };
        GM.pnlStart = new GameObject { name = "pnlStart" };
        GM.PnlPlaying = new GameObject { name = "PnlPlaying", activeSelf = false };
        GM.pnlWin = new GameObject { name = "pnlWin", activeSelf = false };
        GM.pnlGameOver = new GameObject { name = "pnlGameOver", activeSelf = false };
        new GameObject { name = "txtGoal" }.AddComponent<Text>();
        GM.txtScore = new GameObject { name = "txtScore" }.AddComponent<Text>();
        GM.NumberOfBallsInScene = 40;
        GM.TargetBalls = 15;

        //The inactive ball prefab
        GM.BallPrefab = new GameObject { name = "Ball", tag = "Balls", layer = 8, activeSelf = false };
        GM.BallPrefab.transform.localScale = new Vector3(0.25f, 0.25f, 0.25f);
        GM.BallPrefab.AddComponent<Rigidbody2D>();
        GM.BallPrefab.AddComponent<SpriteRenderer>();
        GM.BallPrefab.AddComponent<AudioSource>();
        // 120 times the scale 0.25 gives a radius of 30, so two balls touch when under 60 apart.
        GM.BallPrefab.AddComponent<CircleCollider2D>().radius = 120;
        GM.BallPrefab.AddComponent<Ball>();
    }

    //Prints the level, its active panels and texts, and its balls
    static void Show (string word) {
        string line = word + ": level " + Application.loadedLevel;
        int balls = 0;
        foreach (GameObject g in Application.objects.FindAll(g => g.activeSelf)) {
            if (g.tag == "Balls") balls++;
            else if (g.GetComponent<Text>() is Text text) line += " | " + text.text;
            else if (g.name.ToLower().StartsWith("pnl")) line += " | " + g.name;
        }
        Console.WriteLine(line + " | balls: " + balls);
    }
}
