/*
 * Checks every two seconds whether the rewarded video ad is ready and shows the result in a text
 * label, and plays that ad on request only once it is ready.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class TestScript : MonoBehaviour {

	public Text status;

	void Start() {
		status.text = "Caching...";
		InvokeRepeating("CheckVideo", 0, 2);
	}


	void Update () {

	
	}

	void CheckVideo() {
		status.text = Advertisement.IsReady("rewardedVideo") ? "Ready" : "Caching...";
	}

	public void ShowReward() {
		if (Advertisement.IsReady("rewardedVideo"))
			Advertisement.Show("rewardedVideo");
	}
}
