/*
 * Runs two timers kept in PlayerPrefs: an energy refill that starts when energy is at or below
 * zero, and a coin reward that restarts after each payout. Each timer stores a scheduled flag and
 * a start-time string, so it keeps counting across sessions. CheckTimes runs every 2 seconds and
 * compares the elapsed time with the intervals. When an interval is reached it updates the stored
 * value, shows a panel and tells the menu components to refresh. Update only draws the energy
 * countdown.
 */
using UnityEngine;
using UnityEngine.UI;

public class Notifications : MonoBehaviour {

	private MainMenuScript mainMenuScript;
	private CampaignPanelScript campaignScript;
	private StorePanelScript storeScript;
	private ChallengesScript challengesScript;
	private AudioSource myAudio;

	public AudioClip clickSound;
	public AudioClip notificationSound;

	public GameObject energyNotificationPanel;
	public GameObject coinsNotificationPanel;
	public Text[] counter;
	/// <summary>
	/// Both intervals are in minutes: 60 is one hour for energy and 1440 is one day for coins.
	/// </summary>
	public float energyTimeInterval = 60f;
	public float coinsTimeInterval = 1440f;
	void Start () {

		// Energy is checked once at start. ScheduleEnergyNotification does nothing if a refill is
		// already scheduled, so reopening the menu does not restart the clock.
		if (PlayerPrefs.GetInt ("Energy") <= 0) {
			ScheduleEnergyNotification ();
		}

		ScheduleCoinsNotification ();

		// The countdown texts show only while a refill is pending.
		if (PlayerPrefs.GetInt ("EnergyNotificationScheduled") == 0) {

			for (int i = 0; i < counter.Length; i++) {

				counter [i].gameObject.SetActive (false);
			}
		} else {

			for (int i = 0; i < counter.Length; i++) {

				counter [i].gameObject.SetActive (true);
			}
		}


		// The first check runs 2 seconds after start and then every 2 seconds. The string must
		// match the method name.
		InvokeRepeating ("CheckTimes", 2f, 2f);
	}

		
	void Awake(){

		mainMenuScript = GetComponent<MainMenuScript>();
		campaignScript = GetComponent<CampaignPanelScript> ();
		storeScript = GetComponent<StorePanelScript> ();
		challengesScript = GetComponent<ChallengesScript> ();
		myAudio = GetComponent<AudioSource> ();

	}
	
	void Update () {
		if (PlayerPrefs.GetInt ("EnergyNotificationScheduled") == 1) {
			System.DateTime now = System.DateTime.Now;
			// An empty saved time counts as now, which leaves a full interval to wait.
			System.DateTime previousEnergyTime = PlayerPrefs.GetString ("PreviousEnergyTime") == string.Empty ? System.DateTime.Now : System.Convert.ToDateTime (PlayerPrefs.GetString ("PreviousEnergyTime"), System.Globalization.CultureInfo.InvariantCulture);
			System.TimeSpan diffEnergy = now - previousEnergyTime;



			// The interval is in minutes. For example, 60 gives 3600 s, and with 600 s elapsed
			// 3000 s remain, shown as 50:00.
			double totalEnergyTimeSeconds = energyTimeInterval*60f;
			double secondsEnergy = totalEnergyTimeSeconds - diffEnergy.TotalSeconds;

			// The counters hide once time is up or once energy is already above zero.
			if (secondsEnergy <= 0 || PlayerPrefs.GetInt("Energy") > 0) {

				for (int i = 0; i < counter.Length; i++) {

					counter [i].gameObject.SetActive (false);
				}
			}
		

			double totalMin = secondsEnergy / 60.0;
			// The remainder is taken on the double, so 125.7 s shows as 02:05 after truncation.
			double secondsLeft = secondsEnergy % 60;

			for (int i = 0; i < counter.Length; i++) {

				counter [i].text = string.Format ("{0:00}:{1:00}", (int)totalMin, (int)secondsLeft);
			}

		}
		
	}

	void CheckTimes(){
		
		System.DateTime now = System.DateTime.Now;
		System.DateTime previousEnergyTime = PlayerPrefs.GetString ("PreviousEnergyTime") == string.Empty ? System.DateTime.Now : System.Convert.ToDateTime (PlayerPrefs.GetString ("PreviousEnergyTime"), System.Globalization.CultureInfo.InvariantCulture);
		System.DateTime previousCoinsTime = PlayerPrefs.GetString ("PreviousCoinsTime") == string.Empty ? System.DateTime.Now : System.Convert.ToDateTime (PlayerPrefs.GetString ("PreviousCoinsTime"), System.Globalization.CultureInfo.InvariantCulture);

		System.TimeSpan diffEnergy = now - previousEnergyTime;
		System.TimeSpan diffCoins = now - previousCoinsTime;
		// The flag is cleared first, so the refill runs only once. Energy is set to the full 10,
		// but the panel appears only if energy was below 10.
		if (diffEnergy.TotalMinutes >= energyTimeInterval && PlayerPrefs.GetInt ("EnergyNotificationScheduled") == 1) {
			PlayerPrefs.SetInt ("EnergyNotificationScheduled", 0);
			if (PlayerPrefs.GetInt ("Energy") < 10) {
				
				energyNotificationPanel.SetActive(true);
			}
			PlayerPrefs.SetInt ("Energy", 10);
			mainMenuScript.UpdateValues ();
			campaignScript.UpdateValues ();
			storeScript.UpdateValues ();
			challengesScript.UpdateValues ();
			myAudio.PlayOneShot (notificationSound);

			for (int i = 0; i < counter.Length; i++) {

				counter [i].gameObject.SetActive (false);
			}
		}

		// Each payout adds one coin and reschedules from the current time, so one coin comes per
		// elapsed interval.
		if (diffCoins.TotalMinutes >= coinsTimeInterval && PlayerPrefs.GetInt ("CoinsNotificationScheduled") == 1) {
			PlayerPrefs.SetInt ("CoinsNotificationScheduled", 0);

			coinsNotificationPanel.SetActive(true);
			PlayerPrefs.SetInt ("MyCoins", PlayerPrefs.GetInt ("MyCoins")+1);
			mainMenuScript.UpdateValues ();
			campaignScript.UpdateValues ();
			storeScript.UpdateValues ();
			challengesScript.UpdateValues ();
			myAudio.PlayOneShot (notificationSound);
			ScheduleCoinsNotification ();
		}

		// Cancels a pending refill once energy is above zero.
		if (PlayerPrefs.GetInt ("EnergyNotificationScheduled") == 1 && PlayerPrefs.GetInt("Energy") > 0) {
			PlayerPrefs.SetInt ("EnergyNotificationScheduled", 0);
		}
	}

	void ScheduleEnergyNotification(){
		if (PlayerPrefs.GetInt ("EnergyNotificationScheduled") == 0) {
			PlayerPrefs.SetInt ("EnergyNotificationScheduled", 1);
			// Stored and parsed back in the invariant culture, so a change of the device's
			// language or region between sessions still reads it.
			PlayerPrefs.SetString ("PreviousEnergyTime", System.DateTime.Now.ToString (System.Globalization.CultureInfo.InvariantCulture));
			for (int i = 0; i < counter.Length; i++) {

				counter [i].gameObject.SetActive (true);
			}

	
		}


	}

	void ScheduleCoinsNotification(){
	
		if (PlayerPrefs.GetInt ("CoinsNotificationScheduled") == 0) {
			PlayerPrefs.SetInt ("CoinsNotificationScheduled", 1);
			PlayerPrefs.SetString ("PreviousCoinsTime", System.DateTime.Now.ToString (System.Globalization.CultureInfo.InvariantCulture));

		}


	}


	public void DisableEnergyNotificationPanel(){
		energyNotificationPanel.SetActive (false);
		myAudio.PlayOneShot (clickSound);
	}
	public void DisableCoinsNotificationPanel(){
		coinsNotificationPanel.SetActive (false);
		myAudio.PlayOneShot (clickSound);
	}
	
}
