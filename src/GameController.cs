/*
 * Runs one play session: each frame it raises the global time scale and the mixer pitch with the
 * player's forward distance, derives the score, refreshes the labels and ends the run once the
 * player falls to y -5 or below. It holds the coin total and both upgrade levels, loaded from
 * PlayerPrefs in Start; IncCoin (sent by PlayerController on pickup) and GetCoin (the ad reward)
 * add coins, and the upgrade methods spend them. GameOver records the best score, saves, kills the
 * player, swaps the panels and disables this component.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using UnityEngine.Video;

public class GameController : MonoBehaviour
{
    private GameObject player;
    private int coin;
    private int dist;
    private int score;
    private int highScore;
    private int scoreBoostLevel;
    private int speedDownLevel;
    private float timeScale;
    private int controllMode;
    public Text[] coinLabel;
    public Text[] scoreLabel;
    public Text[] speedLabel;
    public Text resultLabel;
    public Text distLabel;
    public Text[] bestLabel;
    public ResultUI resultUI;
    public GameUI gameUI;
	public PlayerController playerController;
	public AudioMixer audio;

	void Start()
    {
        score = 0;
        highScore = PlayerPrefs.GetInt("HighScore");
        player = GameObject.FindWithTag("Player");
        controllMode = PlayerPrefs.GetInt("ControllMode");
        coin = PlayerPrefs.GetInt("Coin");
        speedDownLevel = PlayerPrefs.GetInt("SpeedAcceleration");
        scoreBoostLevel = PlayerPrefs.GetInt("ScoreMagnification");

        for (int i = 0; i < bestLabel.Length; i++)
        {
            bestLabel[i].text = highScore.ToString();
        }
    }

    void Update()
    {
        // Speed grows by 1 per 1000 units of z, with that distance stretched by 1 + level/50; z =
        // 2000 at level 50 gives 1 + 2000 / 2000 = 2.
        timeScale = 1 + player.transform.position.z / (1000 * (1 + speedDownLevel / 50f));
        if (timeScale >= 100)
        {
            timeScale = 99.99f;
        }
        Time.timeScale = timeScale;
        for (int i = 0; i < speedLabel.Length; i++)
        {
            speedLabel[i].text = "x" + timeScale.ToString("f2");
        }
		// Pitch is an exposed mixer parameter set to the same factor, so the audio speeds up with
		// the game.
		audio.SetFloat("Pitch", timeScale);

		for (int i = 0; i < coinLabel.Length; i++)
        {
            coinLabel[i].text = coin.ToString();
        }

        dist = (int)player.transform.position.z;
        distLabel.text = dist.ToString();
        score = CalcScore();

        for (int i = 0; i < scoreLabel.Length; i++)
        {
            scoreLabel[i].text = score.ToString();
        }

        if (Input.GetKeyDown(KeyCode.Return))
        {
            coin += 10000;
            if (coin > 99999999)
            {
                coin = 99999999;
            }
        }

		if (player.transform.position.y <= -5)
        {
            // GameOver sets enabled to false, so Update and this check stop after the first fall.
            GameOver();
        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }

	public void IncCoin()
	{
		coin++;
		if (coin>99999999)
		{
			coin = 99999999;
		}
	}

    public void GetCoin()
    {
        // The ad reward is dropped when the device reports no network.
        if(Application.internetReachability == NetworkReachability.NotReachable)
        {
            return;
        }
        coin += 500;
        if (coin > 99999999)
        {
            coin = 99999999;
        }
    }

    private int CalcScore()
    {
        // Distance weighted by the score upgrade: z = 500 at level 25 gives 500 * 1.5 = 750.
        return (int)(player.transform.position.z * (1 + scoreBoostLevel / 50.0f));
    }

    /// <summary>
    /// Time.timeScale is global and outlives scene loads, so it is put back to 1 before the result
    /// screen offers Retry or the menu.
    /// </summary>
    private void GameOver()
    {
        //timeScaleを戻す
        Time.timeScale = 1;
		//復元
		audio.SetFloat("Pitch", 1);

                //スコア記録
        if (score > highScore)
        {
            // Only a strictly higher score replaces the record; it is stored locally and also
            // reported to the leaderboard.
            highScore = score;
            PlayerPrefs.SetInt("HighScore", highScore);
            GooglePlayGamesScript.SendRankingData(highScore);
            resultLabel.text = "HIGHSCORE";
        }
        else
        {
            resultLabel.text = "SCORE";
        }
        for (int i = 0; i < bestLabel.Length; i++)
        {
            bestLabel[i].text = highScore.ToString();
        }
        
        //コインの保存
        SaveValue();

        //プレイヤを死亡させる
        playerController.Dead();
        //リザルト画面のスライドインを始める
        resultUI.SlideIn();
        //ゲーム画面のスライドアウトを始める
        gameUI.SlideOut();

        //this（＝GameController）を無効にする（Update()の無効化）
        enabled = false;
    }

    //入手したコインや設定を保存する
    public void SaveValue()
    {
        // Upgrade levels bought through the methods below stay in memory until this runs.
        PlayerPrefs.SetInt("Coin", coin);
        PlayerPrefs.SetInt("SpeedAcceleration", speedDownLevel);
        PlayerPrefs.SetInt("ScoreMagnification", scoreBoostLevel);
    }

    public void UpdateSpeedAcceleration()
    {
        if (speedDownLevel >= 9999)
        {
            return;
        }
        // Cost rises by 10 per level: level 0 costs 10, level 3 costs 40, and StoreUI shows the
        // same formula; with too few coins nothing changes.
        int needMoney = speedDownLevel * 10 + 10;
        if (coin < needMoney)
        {
            return;
        }
        coin -= needMoney;
        speedDownLevel++;
    }

    public void UpdateScoreMagnification()
    {
        if (scoreBoostLevel >= 9999)
        {
            return;
        }
        // Same pricing and 9999 cap as the speed upgrade.
        int needMoney = scoreBoostLevel * 10 + 10;
        if (coin < needMoney)
        {
            return;
        }
        coin -= needMoney;
        scoreBoostLevel++;
    }

    public int GetScoreMagunification()
    {
        return scoreBoostLevel;
    }

    public int GetSpeedAcceleration()
    {
        return speedDownLevel;
    }

    public int Coin()
    {
        return coin;
    }
}
