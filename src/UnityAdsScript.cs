using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAdsScript : MonoBehaviour
{
	// Use this for initialization
	void Start()
	{
		Advertisement.Initialize("YOUR_GAME_ID");
	}

	public bool PlayUnityVideoAd()
	{
		if (Advertisement.isReady())
		{
			bool resultBool = true;

			// Plays the "rewardedVideoZone" placement. Finished maps to true; Failed and Skipped
			// map to false.
			Advertisement.Show("rewardedVideoZone", new ShowOptions
			{
				pause = true,
				resultCallback = result =>
				{
					switch (result)
					{
						case ShowResult.Failed:
							resultBool = false;
							break;
						case ShowResult.Skipped:
							resultBool = false;
							break;
						case ShowResult.Finished:
							resultBool = true;
							break;
					}
				}
			});
			return resultBool;
		}
		// Returns false when no ad is ready.
		return false;
	}
}
