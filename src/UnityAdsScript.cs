using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAdsScript : MonoBehaviour
{
	// Use this for initialization
	void Start()
	{
		Advertisement.Initialize("YOUR_GAME_ID");
	}

	public bool PlayUnityVideoAd(System.Action reward)
	{
		if (Advertisement.isReady())
		{
			// Plays the "rewardedVideoZone" placement. The callback runs when the ad ends, and gives
			// the reward only when it Finished.
			Advertisement.Show("rewardedVideoZone", new ShowOptions
			{
				pause = true,
				resultCallback = result =>
				{
					switch (result)
					{
						case ShowResult.Failed:
							break;
						case ShowResult.Skipped:
							break;
						case ShowResult.Finished:
							reward();
							break;
					}
				}
			});
			return true;
		}
		// Returns false when no ad is ready.
		return false;
	}
}
