// Stand-in for the ad service's plugin: no ads are shown; each call writes one log line.
using UnityEngine;

public class SA_Singleton<T> where T : new()
{
	static T created;

	public static T instance {
		get {
			if (created == null)
				created = new T();
			return created;
		}
	}
}

public class UM_AdManager : SA_Singleton<UM_AdManager>
{
	public void Init() { Debug.Log("Ads stand-in: Init"); }

	public void StartInterstitialAd() { Debug.Log("Ads stand-in: interstitial ad (none shown)"); }
}
