/*
 * Static helpers for Google Play Games: one-time sign-in, score reporting to a leaderboard and
 * showing the leaderboard UI.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using GooglePlayGames;

public class GooglePlayGamesScript : MonoBehaviour
{
	public static bool start = true;

	public static void GooglePlayGameSignIn()
	{
		// start is static and lasts across scene loads, so repeated calls from the title screen
		// activate and authenticate only once per app run.
		if(!start)
		{
			return;
		}
		
		start = false;
		//ここでPlayGamesクラスの初期化を行う
		PlayGamesPlatform.Activate();

		Social.localUser.Authenticate((bool success) => {
			if (success) {
				Debug.Log("Authentication successful");
				Debug.Log(Social.localUser.id);
				Debug.Log(Social.localUser.userName);
			}
			else
			{
				Debug.Log("Authentication failed");
			}
		});
	}

	public static void SendRankingData(int highScore)
	{
		Social.ReportScore(highScore, "YOUR_LEADERBOARD_ID", (bool success) => {
		});
	}

	//ランキングを表示する
	public static void ViewRankings()
	{
		//GooglePlayGamesで登録したリーダーボードのIDを入力してネ
		PlayGamesPlatform.Instance.ShowLeaderboardUI("YOUR_LEADERBOARD_ID");
	}
}
