/*
 * Game-over panel that GameController slides in; it moves by a fixed step per frame and stops at y
 * 0 or at its height plus 100. Update refreshes the distance and coin labels every frame, so coins
 * granted by the ad show at once. Its buttons open the leaderboard, play a rewarded ad, or load
 * the Title or Game scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResultUI : MonoBehaviour
{
    private RectTransform rectTransform;
	[Header("aaa")]
	[SerializeField]
    private Vector3 move;
	public UnityAdsScript unityAds;
    public GameController gameController;
    public float speed;
    public Transform player;
    public Text distLabel;
    public Text coinsLabel;

    // Use this for initialization
    void Start()
    {
        move = Vector3.zero;
        rectTransform = this.gameObject.GetComponent<RectTransform>();
    }

    // Update is called once per frame
    void Update()
    {
        rectTransform.Translate(move);
        // Distance is the player's z rounded to a whole number.
        distLabel.text = player.position.z.ToString("f0");
        coinsLabel.text = gameController.Coin().ToString();

        if (rectTransform.localPosition.y < 0)
        {
            move = Vector3.zero;
            rectTransform.localPosition = Vector3.zero;
        }
        if (rectTransform.localPosition.y > rectTransform.sizeDelta.y+100)
        {
            move = Vector3.zero;
            rectTransform.localPosition = new Vector3(0, rectTransform.sizeDelta.y + 100, 0);
        }
    }

    public void SlideIn()
    {
        move = Vector3.down * speed;
    }

    public void SlideOut()
    {
        move = Vector3.up * speed;
    }
    
    public void OnPressRanking()
    {
		GooglePlayGamesScript.ViewRankings();
    }

    public void OnPressGetCoin()
    {
		// Coins are granted only when the ad is watched to the end. GetCoin also requires a
		// network connection.
		if (!unityAds.PlayUnityVideoAd(gameController.GetCoin))
		{
			Debug.Log("Unfound Ads");
		}
    }

    public void OnPressMainMenu()
    {
        Application.LoadLevel("Title");
    }

    public void OnPressRetry()
    {
        Application.LoadLevel("Game");
    }
}
