using System;
using System.IO;
using UnityEngine;
using Xunit;

public class GameTests {
    static GameManager GM;

    //Runs the example with these words and returns what it prints
    static string Run (params string[] words) {
        StringWriter output = new StringWriter();
        // Printed lines are captured by redirecting Console. GM stays null when the last word
        // leaves the menu loaded, since the menu builds no GameManager.
        Console.SetOut(output);
        Program.Main(words);
        GM = GameObject.Find("GameManager")?.GetComponent<GameManager>();
        return output.ToString();
    }

    //A still ball on the middle line
    static GameObject Place (float x) {
        GameObject ball = GameObject.Instantiate(GM.BallPrefab, new Vector3(x, 0, 0), Quaternion.identity);
        ball.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
        return ball;
    }

    //Taps the screen for one frame and returns the explosions
    static GameObject[] Tap (float x, float y) {
        Input.mousePosition = new Vector3(x, y, 0);
        Input.buttonDown = "Fire1";
        Program.Frames(1);
        return Application.objects.FindAll(g => g.layer == 9).ToArray();
    }

    [Fact]
    public void MenuButtonsOpenTheLinks () {
        Assert.Matches("opened https://www.Facebook.com\n.*\nopened https://www.Twitter.com\n.*\nopened https://www.plus.google.com\n", Run("fb", "tw", "gp"));
    }

    [Fact]
    public void PlayLoadsTheFirstRound () {
        Assert.EndsWith("play: level 1 | pnlStart | Goal: 15 / 40 | Score: 0 / 15 | balls: 0\n", Run("play"));
    }

    [Fact]
    public void StartPutsUpBordersAndBalls () {
        Run("play");
        GM.CreateBalls();
        Assert.True(GM.PnlPlaying.activeSelf && !GM.pnlStart.activeSelf);
        Assert.Equal(new Vector3(0, 240.75f, 0), GameObject.Find("T Collider").transform.position);
        Assert.Equal(new Vector3(0, -240.75f, 0), GameObject.Find("B Collider").transform.position);
        Assert.Equal(new Vector3(400.75f, 0, 0), GameObject.Find("R Collider").transform.position);
        Assert.Equal(new Vector3(1.5f, 480, 0), GameObject.Find("L Collider").transform.localScale);
        Assert.NotNull(GameObject.Find("L Collider").GetComponent<BoxCollider2D>());
        var balls = Application.objects.FindAll(g => g.activeSelf && g.tag == "Balls");
        Assert.Equal(40, balls.Count);
        Assert.All(balls, ball => {
            Assert.InRange(ball.transform.position.x, -400, 400);
            Assert.InRange(ball.transform.position.y, -240, 240);
            Assert.NotEqual(new Vector2(0, 0), ball.GetComponent<Rigidbody2D>().velocity);
        });
    }

    [Fact]
    public void OnlyTheFirstTapAfterStartExplodes () {
        Run("play");
        GM.NumberOfBallsInScene = 0;
        Assert.Empty(Tap(400, 240));
        GM.CreateBalls();
        Assert.Equal(new Vector3(100, -40, 0), Tap(500, 200)[0].transform.position);
        Assert.Equal("Score: 0 / 15", GM.txtScore.text);
        Assert.Single(Tap(300, 300));
    }

    [Theory]
    [InlineData(1, "pnlWin")]
    [InlineData(2, "pnlGameOver")]
    public void AnExplosionSetsOffItsNeighbourAndDecidesTheRound (int target, string panel) {
        Run("play");
        GM.NumberOfBallsInScene = 0;
        GM.TargetBalls = target;
        GM.CreateBalls();
        GameObject ball = Place(65), resting = Place(300);
        Place(302);
        Tap(400, 240);
        Program.Frames(10);
        Assert.Equal(new[] { 9, 8 }, new[] { ball.layer, resting.layer });
        Assert.True(ball.GetComponent<AudioSource>().isPlaying && ball.GetComponent<Rigidbody2D>().isKinematic);
        Assert.Equal(0.5f, ball.GetComponent<SpriteRenderer>().color.a);
        Program.Frames(52);
        Assert.Equal(1, GM.ActiveBalls);
        Program.Frames(10);
        Assert.False(ball.GetComponent<CircleCollider2D>().enabled);
        Assert.InRange(ball.transform.localScale.x, 0, 0.4f);
        Assert.Equal(1, GM.CurrentBalls);
        Assert.True(GameObject.Find(panel).activeSelf && !GM.PnlPlaying.activeSelf);
    }

    [Fact]
    public void LevelButtonsLoadTheirLevels () {
        string round = "| pnlStart | Goal: 15 / 40 | Score: 0 / 15 | balls: 0\n";
        Assert.EndsWith("restart: level 1 " + round + "next: level 2 " + round + "menu: level 0 | balls: 0\n", Run("play", "start", "restart", "next", "menu"));
    }
}
