/*
 * Drives the Game scene, and in ServiceJobs the title's sign-in, through Host command strings,
 * then checks the HUD, movement, floor tiles, coins, game over, results, ads and the store. Each
 * test starts from the reset Play performs, seeds PlayerPrefs where needed, and loads a scene
 * before sending commands. A bare number such as "1" is used as a frame count, as the frame loops
 * below show.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class GameJobs : Play
{
    private static Vector3 Player => Host.Find("Player").transform.position;

    [Fact]
    public void HudSlidesDownFrom200()
    {
        FrameLoop.Load("Game");
        Do("1");
        // The HUD starts at 200 and moves 10 per frame, so one frame gives 190 and nineteen more
        // bring it to 0.
        Assert.Equal(190, Y("GameUI"));
        Do("19");
        Assert.Equal(0, Y("GameUI"));
    }

    [Fact]
    public void PlayerRunsSteersJumpsAndSpeedsTheGameUp()
    {
        PlayerPrefs.SetInt("ScoreMagnification", 25);
        FrameLoop.Load("Game");
        Do("mouse 1", "90");
        Assert.Equal(2, Player.x, 1);
        Assert.Equal(0, Host.Find("Main Camera").transform.position.x, 3);
        Do("mouse 0.5", "60");
        Assert.Equal(0, Player.x, 1);
        Assert.InRange(Player.z, 18, 24);
        Assert.True(Get<CharacterController>("Player").isGrounded);
        // Speed follows distance: at z 20 the scale is 1.02, shown as "x1.02" and matched by the
        // mixer pitch. With the level of 25 set above, score is 1.5 times distance, so 30.
        float timeScale = 1 + Player.z / 1000;
        Assert.Equal("x" + timeScale.ToString("f2"), Label("Speed"));
        Assert.Equal(timeScale, Host.Mixer.values["Pitch"], 4);
        Assert.Equal(((int)Player.z).ToString(), Label("Dist"));
        Assert.Equal(((int)(Player.z * 1.5f)).ToString(), Label("Score"));
        Assert.InRange(Host.Find("Main Camera").transform.position.z, 1, Player.z - 6);
        Do("tap", "5");
        Assert.InRange(Player.y, 1.5f, 3);
        // This tap comes while the player is still airborne, and the single jump sound shows it
        // starts no second jump.
        Do("tap");
        Assert.Equal(1, Count("sound: play jump"));
    }

    [Fact]
    public void FloorKeepsEightTilesAndRenewsThemPastEachBoundary()
    {
        FrameLoop.Load("Game");
        Do("mouse 0.5", "1");
        // Assert.Equal compares these positions in order, so live must list tiles nearest first.
        // The eight tiles start 10 apart, and the first three are flat and hold no coins.
        GameObject[] tiles = FrameLoop.live.Where(g => g.name == "Flat" || g.name == "Gap").ToArray();
        Assert.Equal(new float[] { 0, 10, 20, 30, 40, 50, 60, 70 }, tiles.Select(t => t.transform.position.z));
        Assert.All(tiles.Take(3), t => Assert.Equal("Flat", t.name));
        Assert.All(tiles.Take(3), t => Assert.Null(t.transform.FindChild("CoinHolder")));
        Do("120");
        tiles = FrameLoop.live.Where(g => g.name == "Flat" || g.name == "Gap").ToArray();
        // After 120 more frames the nearest tile is gone and a new one sits at 80, so there are
        // still eight.
        Assert.Equal(new float[] { 10, 20, 30, 40, 50, 60, 70, 80 }, tiles.Select(t => t.transform.position.z));
    }

    [Fact]
    public void CoinsCountUpToTheCapAndReturnAddsTenThousand()
    {
        // Return adds 10000, so 99989998 becomes 99999998, one below the cap; of the two coins
        // collected below, only the first can count.
        PlayerPrefs.SetInt("Coin", 99989998);
        FrameLoop.Load("Game");
        Do("key Return", "1");
        Assert.Equal("99999998", Label("Coins"));
        // Saving here lets each reload below start from the raised total.
        Get<GameController>("GameController").SaveValue();
        int before;
        int runs = 0;
        do
        {
            before = Count("sound: play coin");
            FrameLoop.Load("Game");
            Do("mouse 0.5");
            // Each run ends after two coin sounds since its start, a fall below y -5, or 900
            // frames, and at most 60 runs are tried.
            for (int frame = 0; frame < 900 && Player.y > -5 && Count("sound: play coin") - before < 2; frame++)
            {
                Do("1");
            }
        }
        while (Count("sound: play coin") - before < 2 && ++runs < 60);
        Assert.Equal("99999999", Label("Coins"));
        // A collected coin must not remain beside the player among the live objects.
        Assert.DoesNotContain(FrameLoop.live, g => g.name == "Coin" && Math.Abs(g.transform.position.z - Player.z) < 1);
        Do("key Return", "1");
        Assert.Equal("99999999", Label("Coins"));
    }

    [Fact]
    public void FallingEndsTheRunAndRecordsTheHighScore()
    {
        RunUntilGameOver();
        // Game over puts the time scale and pitch back to 1, whatever speed the run reached.
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(1, Host.Mixer.values["Pitch"]);
        Assert.Equal("HIGHSCORE", Label("ResultTitle"));
        Assert.Equal(Label("Score"), PlayerPrefs.GetInt("HighScore").ToString());
        Assert.Equal(Label("Score"), Label("ResultBest"));
        Assert.False(Get<Renderer>("Player").enabled);
        Assert.Equal(1, Count("effect: DeadEffect"));
        // Twenty frames slide the result panel down to 0 and the HUD back up to 200.
        Do("20");
        Assert.Equal(0, Y("ResultUI"));
        Assert.Equal(200, Y("GameUI"));
    }

    [Fact]
    public void ALowerScoreKeepsTheHighScore()
    {
        // The saved best of 1000000 must survive a lower run, and the title reads SCORE instead of
        // HIGHSCORE.
        PlayerPrefs.SetInt("HighScore", 1000000);
        RunUntilGameOver();
        Assert.Equal("SCORE", Label("ResultTitle"));
        Assert.Equal("1000000", Label("Best"));
        Assert.Equal(1000000, PlayerPrefs.GetInt("HighScore"));
    }

    [Fact]
    public void ResultShowsTheRunAndRewardsAWatchedAdOnline()
    {
        RunUntilGameOver();
        Do("20");
        Assert.Equal(Player.z.ToString("f0"), Label("ResultDist"));
        Do("click GetCoin", "1");
        Assert.Equal("500", Label("ResultCoins"));
        // Skipped and failed ads, and a finished one while offline, pay nothing. The total stays
        // 500 even though all four clicks request the ad.
        foreach (ShowResult result in new[] { ShowResult.Skipped, ShowResult.Failed })
        {
            Advertisement.result = result;
            Do("click GetCoin", "1");
        }
        Advertisement.result = ShowResult.Finished;
        Do("net off", "click GetCoin", "1");
        Assert.Equal("500", Label("ResultCoins"));
        Assert.Equal(4, Count("ad: rewardedVideoZone"));
        Do("click Retry", "2");
        // Retry reloads the scene, so two steps later the frame counter reads 1 and the earned
        // coins remain.
        Assert.Equal(("Game", 1), (FrameLoop.scene, FrameLoop.frame));
        Assert.Equal("500", Label("Coins"));
        Do("click MainMenu", "1");
        Assert.Equal("Title", FrameLoop.scene);
    }

    [Fact]
    public void StoreSellsUpgradesOnlyForEnoughCoinsAndKeepsThem()
    {
        string[] labels = { "StoreCoins", "SpeedDown", "ScoreBoost", "SpeedPrice", "ScorePrice" };
        PlayerPrefs.SetInt("Coin", 25);
        FrameLoop.Load("Game");
        Do("1", "click Store", "20");
        Assert.Equal(0, Y("StoreUI"));
        Assert.Equal(new[] { "25", "x1.0000", "x1", "10", "10" }, labels.Select(Label));
        // With 25 coins, speed costs 10 (15 left) and score costs 10 (5 left). The second speed
        // upgrade then costs 20 and is refused. x0.9804 is 1/1.02 to four places.
        Do("click BuySpeed", "click BuyScore", "click BuySpeed", "1");
        Assert.Equal(new[] { "5", "x0.9804", "x1.02", "20", "20" }, labels.Select(Label));
        Do("click StoreClose", "20");
        Assert.Equal(500, Y("StoreUI"));
        Do("click Retry", "2");
        Assert.Equal("x0.9804", Label("SpeedDown"));
    }

    [Fact]
    public void UpgradesStopAtLevel9999()
    {
        PlayerPrefs.SetInt("Coin", 1000000);
        PlayerPrefs.SetInt("SpeedAcceleration", 9999);
        PlayerPrefs.SetInt("ScoreMagnification", 9999);
        FrameLoop.Load("Game");
        // At level 9999 neither purchase takes coins.
        Do("1", "click BuySpeed", "click BuyScore", "1");
        Assert.Equal("1000000", Label("StoreCoins"));
    }

    [Fact]
    public void AdsAreReadyFromTheGameStartAndRewardNothingWhenNoneIsReady()
    {
        // Ads start uninitialised, so a ready ad after one frame shows that the Game scene sets
        // them up. The reward callback runs one frame after the call.
        Advertisement.isInitialized = false;
        FrameLoop.Load("Game");
        Do("1");
        UnityAdsScript ads = Get<UnityAdsScript>("Ads");
        Assert.True(ads.PlayUnityVideoAd(() => Debug.Log("reward")));
        Do("1");
        Assert.Equal(1, Count("reward"));
        Advertisement.isInitialized = false;
        Assert.False(ads.PlayUnityVideoAd(() => Debug.Log("reward")));
        // With no ad ready, GetCoin logs "Unfound Ads" and pays nothing.
        Do("click GetCoin", "1");
        Assert.Equal(1, Count("Unfound Ads"));
        Assert.Equal("0", Label("ResultCoins"));
    }
}

public class ServiceJobs : Play
{
    [Fact]
    public void SignInRunsOnceAndRankingShowsTheRunsHighScore()
    {
        // Title is loaded twice, yet authentication is logged only once. The ranking then lists
        // the user's saved high score first.
        GooglePlayGamesScript.start = true;
        FrameLoop.Load("Title");
        Do("1");
        FrameLoop.Load("Title");
        Do("1");
        Assert.Equal(1, Count("Authentication successful"));
        PlayerPrefs.SetInt("ScoreMagnification", 9999);
        RunUntilGameOver();
        Do("click Ranking");
        Assert.Equal(1, Count($"1. {System.Environment.UserName} {PlayerPrefs.GetInt("HighScore")}"));
    }
}
