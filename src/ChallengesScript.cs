/*
 * Runs the challenge selection panel and keeps the selected challenge and its loadout in
 * PlayerPrefs. Start selects the highest unlocked challenge, and ChangeChallenge stores a picked
 * number; both lead to UpdateValues. UpdateValues forces that challenge's fixed loadout, redraws
 * each entry's lock, glow and completion label, scrolls to the page holding the selection and
 * gates the hunt button on energy. StartHunt spends energy, clears the campaign flag and loads the
 * scene named after the challenge number.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChallengesScript : MonoBehaviour {
	/// <summary>
	/// Holds one entry's UI: its button, selection glow, lock icon and completion label. The array
	/// index is the challenge number minus one.
	/// </summary>
	[System.Serializable]
	public struct ChallengeStruct{
		public Button button;
		public Image glowIMG;
		public Image lockIMG;
		public GameObject completeText;
	}

	private AudioSource myAudio;
	private MainMenuScript mainMenu;
	public GameObject energyNote;
	public GameObject noEnergyGlow1;
	public GameObject noEnergyGlow2;
	public ScrollSnapRect scrollSnapRect;
	public Button gotoHuntButton;
	public AudioClip click1;
	public AudioClip click2;
	public ChallengeStruct[] challenges;

	void Start(){
		// Replaces any earlier selection with the highest unlocked challenge each time this
		// starts, even when Panel is not 2.
		PlayerPrefs.SetInt ("Challenge", PlayerPrefs.GetInt ("ChallengeUnlocked"));
		if (PlayerPrefs.GetInt ("Panel") == 2)
			UpdateValues ();
	}

	void Awake(){
		mainMenu = GetComponent<MainMenuScript> ();
		myAudio = GetComponent<AudioSource> ();
	}

	public void UpdateValues(){
		// Each challenge overwrites the campaign loadout keys. Magazine, Zoom and Thermal are
		// always reset to 0, and only Gun varies between 2 and 0. Numbers outside 1 to 20 leave
		// the keys untouched.
		switch(PlayerPrefs.GetInt("Challenge")){
		case 1:
			PlayerPrefs.SetInt ("Gun", 2);
			PlayerPrefs.SetInt ("Magazine", 0);
			PlayerPrefs.SetInt ("Zoom", 0);
			PlayerPrefs.SetInt ("Thermal", 0);
			break;
		case 2:
			PlayerPrefs.SetInt ("Gun", 0);
			PlayerPrefs.SetInt ("Magazine", 0);
			PlayerPrefs.SetInt ("Zoom", 0);
			PlayerPrefs.SetInt ("Thermal", 0);
			break;
		case 3:
			PlayerPrefs.SetInt ("Gun", 0);
			PlayerPrefs.SetInt ("Magazine", 0);
			PlayerPrefs.SetInt ("Zoom", 0);
			PlayerPrefs.SetInt ("Thermal", 0);
			break;
		case 4:
			PlayerPrefs.SetInt ("Gun", 2);
			PlayerPrefs.SetInt ("Magazine", 0);
			PlayerPrefs.SetInt ("Zoom", 0);
			PlayerPrefs.SetInt ("Thermal", 0);
			break;
		case 5:
			PlayerPrefs.SetInt ("Gun", 0);
			PlayerPrefs.SetInt ("Magazine", 0);
			PlayerPrefs.SetInt ("Zoom", 0);
			PlayerPrefs.SetInt ("Thermal", 0);
			break;
		case 6:
			PlayerPrefs.SetInt ("Gun", 2);
			PlayerPrefs.SetInt ("Magazine", 0);
			PlayerPrefs.SetInt ("Zoom", 0);
			PlayerPrefs.SetInt ("Thermal", 0);
			break;
		case 7:
			PlayerPrefs.SetInt ("Gun", 2);
			PlayerPrefs.SetInt ("Magazine", 0);
			PlayerPrefs.SetInt ("Zoom", 0);
			PlayerPrefs.SetInt ("Thermal", 0);
			break;
		case 8:
			PlayerPrefs.SetInt ("Gun", 2);
			PlayerPrefs.SetInt ("Magazine", 0);
			PlayerPrefs.SetInt ("Zoom", 0);
			PlayerPrefs.SetInt ("Thermal", 0);
			break;
		case 9:
			PlayerPrefs.SetInt ("Gun", 0);
			PlayerPrefs.SetInt ("Magazine", 0);
			PlayerPrefs.SetInt ("Zoom", 0);
			PlayerPrefs.SetInt ("Thermal", 0);
			break;
		case 10:
			PlayerPrefs.SetInt ("Gun", 2);
			PlayerPrefs.SetInt ("Magazine", 0);
			PlayerPrefs.SetInt ("Zoom", 0);
			PlayerPrefs.SetInt ("Thermal", 0);
			break;
		case 11:
			PlayerPrefs.SetInt ("Gun", 2);
			PlayerPrefs.SetInt ("Magazine", 0);
			PlayerPrefs.SetInt ("Zoom", 0);
			PlayerPrefs.SetInt ("Thermal", 0);
			break;
		case 12:
			PlayerPrefs.SetInt ("Gun", 2);
			PlayerPrefs.SetInt ("Magazine", 0);
			PlayerPrefs.SetInt ("Zoom", 0);
			PlayerPrefs.SetInt ("Thermal", 0);
			break;
		case 13:
			PlayerPrefs.SetInt ("Gun", 2);
			PlayerPrefs.SetInt ("Magazine", 0);
			PlayerPrefs.SetInt ("Zoom", 0);
			PlayerPrefs.SetInt ("Thermal", 0);
			break;
		case 14:
			PlayerPrefs.SetInt ("Gun", 2);
			PlayerPrefs.SetInt ("Magazine", 0);
			PlayerPrefs.SetInt ("Zoom", 0);
			PlayerPrefs.SetInt ("Thermal", 0);
			break;
		case 15:
			PlayerPrefs.SetInt ("Gun", 0);
			PlayerPrefs.SetInt ("Magazine", 0);
			PlayerPrefs.SetInt ("Zoom", 0);
			PlayerPrefs.SetInt ("Thermal", 0);
			break;
		case 16:
			PlayerPrefs.SetInt ("Gun", 2);
			PlayerPrefs.SetInt ("Magazine", 0);
			PlayerPrefs.SetInt ("Zoom", 0);
			PlayerPrefs.SetInt ("Thermal", 0);
			break;
		case 17:
			PlayerPrefs.SetInt ("Gun", 0);
			PlayerPrefs.SetInt ("Magazine", 0);
			PlayerPrefs.SetInt ("Zoom", 0);
			PlayerPrefs.SetInt ("Thermal", 0);
			break;
		case 18:
			PlayerPrefs.SetInt ("Gun", 0);
			PlayerPrefs.SetInt ("Magazine", 0);
			PlayerPrefs.SetInt ("Zoom", 0);
			PlayerPrefs.SetInt ("Thermal", 0);
			break;
		case 19:
			PlayerPrefs.SetInt ("Gun", 0);
			PlayerPrefs.SetInt ("Magazine", 0);
			PlayerPrefs.SetInt ("Zoom", 0);
			PlayerPrefs.SetInt ("Thermal", 0);
			break;
		case 20:
			PlayerPrefs.SetInt ("Gun", 2);
			PlayerPrefs.SetInt ("Magazine", 0);
			PlayerPrefs.SetInt ("Zoom", 0);
			PlayerPrefs.SetInt ("Thermal", 0);
			break;
		}

		// Entry a is open when ChallengeUnlocked is at least a + 1, and each entry also sets the
		// previous entry's completion label. For example, with ChallengeUnlocked 3, entries 0 to 2
		// are open, labels 0 and 1 are shown, and entry 3's else branch hides label 2.
		for (int a = 0; a < challenges.Length; a++) {
			// Every glow is cleared here so that only the selected one is lit further down.
			challenges [a].glowIMG.enabled = false;

			if (PlayerPrefs.GetInt ("ChallengeUnlocked") >= a + 1) {
				challenges [a].button.interactable = true;
				challenges [a].lockIMG.enabled = false;

				if (a - 1 >= 0)
					challenges [a - 1].completeText.SetActive (true);
			} else {
				challenges [a].button.interactable = false;
				challenges [a].lockIMG.enabled = true;

				if (a - 1 >= 0)
					challenges [a - 1].completeText.SetActive (false);
			}
		}

		// The last entry has no following entry to set its label, so its label depends on a
		// separate flag.
		if (PlayerPrefs.GetInt ("ChallengesComplete") == 1)
			challenges [19].completeText.SetActive (true);

		// Challenge numbers start at 1, so the selected entry is at index Challenge - 1.
		challenges [PlayerPrefs.GetInt ("Challenge") - 1].glowIMG.enabled = true;

		// There are ten challenges per page: 1 to 10 show page 0, and 11 and up show page 1.
		if (PlayerPrefs.GetInt ("Challenge") > 10)
			scrollSnapRect.ChangePage (1);
		else
			scrollSnapRect.ChangePage (0);

		// Unlike the campaign panel, having energy here also re-enables the hunt button, because
		// no other check in this method touches it.
		if (PlayerPrefs.GetInt ("Energy") <= 0) {
			energyNote.SetActive (true);

			gotoHuntButton.interactable = false;
			noEnergyGlow1.SetActive (true);
			noEnergyGlow2.SetActive (true);
		} else {
			energyNote.SetActive (false);
			gotoHuntButton.interactable = true;
			noEnergyGlow1.SetActive (false);
			noEnergyGlow2.SetActive (false);
		}
	}

	public void ChangeChallenge(int num){
		myAudio.PlayOneShot (click2);

		PlayerPrefs.SetInt ("Challenge", num);

		UpdateValues ();
	}

	public void StartHunt(){
		myAudio.PlayOneShot (click1);
		mainMenu.LoadingPanel ();
		// 0 marks this run as a challenge; the campaign panel stores 1.
		PlayerPrefs.SetInt ("CampaignLoaded", 0);
		if (PlayerPrefs.GetInt ("InfiniteEnergy") == 0)
			PlayerPrefs.SetInt ("Energy", PlayerPrefs.GetInt ("Energy") - 1);
		Application.LoadLevelAsync ("Challenge" + PlayerPrefs.GetInt ("Challenge"));
	}
}
