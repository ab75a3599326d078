/*
 * Initializes Unity Ads once at start with the Android game id and the test flag. It skips
 * platforms where ads are unsupported and an SDK that is already initialized.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAdsInitializer : MonoBehaviour {

	[SerializeField] bool testMode;
	[SerializeField] string androidGameId = "YOUR_ANDROID_GAME_ID";
	[SerializeField] string iosGameId = "YOUR_IOS_GAME_ID";

	void Start () {
        string gameId = androidGameId;

        if (Advertisement.isSupported && !Advertisement.isInitialized) {
			Advertisement.Initialize (gameId, testMode);
		}
	}
}
