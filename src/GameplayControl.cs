/*
 * Runs one hunting level: it listens to static AnimalAI and GunControl events, counts deaths and
 * hits by body-part tag, and checks those counts against inspector-set quotas to choose between
 * level clear and game over. The hit and death handlers update the counters, refresh the objective
 * text and start the LevelClear coroutine. Update runs the optional countdown and starts the
 * GameOver coroutine once gameOver is true. Both coroutines switch menus, write progress to
 * PlayerPrefs and then nearly freeze time. Localised strings follow the LanguageSelection
 * preference: 0 and 5 share the UK text, and any value not matched by an earlier branch takes the
 * last branch.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using UnityEngine.UI;

public class GameplayControl : MonoBehaviour
{
	//Public Variables

	public delegate void LevelEnd();
	/// <summary>
	/// Raised by the GameOver and LevelClear coroutines after their delay; both are invoked
	/// directly, so each needs at least one subscriber when it fires.
	/// </summary>
	public static event LevelEnd gameOverEvent;
	public static event LevelEnd levelCompleteEvent;
	public delegate void ShowBanner();
	public static event ShowBanner showBannerEvent;
	public static event ShowBanner destroyBannerEvent;

	/// <summary>
	/// Static, so the values outlive a scene reload; Start resets all four at the beginning of
	/// every level.
	/// </summary>
	public static bool gameOver, levelClear, death, actionCam;

	public Tutorial tutorial;
	public Light directionalLight;
	public GameMenuManager menuManager;
	public Menu gameplayMenu, gameOverMenu, levelClearMenu, pauseMenu, loadingMenu;

	/// <summary>
	/// animals is the number of deaths needed to clear; animalsAvailable drops on every death or
	/// destruction, and reaching 0 ends the level unless stampede is set.
	/// </summary>
	public int animals = 1;
	public int animalsAvailable = 1;

	public GameObject headShotText;
	public GameObject bodyShotText;
	public GameObject neckShotText;
	public GameObject lungShotText;
	public GameObject legShotText;

	public Text objectiveText;
	public Text rewardText;
	public Text gameplayObjectiveText;
	public Text rewardText2;
	public Text rewardText3;
	public Text objectiveText2;
	public Text objectiveText3;
	public Text objectiveText4;
	public Text myMoneyText;
	public Text myMoneyText2;
	public Text myMoneyText3;
	public Text headShotBonusText;
	public Text neckShotBonusText;
	public Text bodyShotBonusText;
	public Text lungShotBonusText;
	public Text totalBonusText;
	public Text shadowsText;
	public Text levelTimeText;

	/// <summary>
	/// Per-part hit quotas; 0 means no requirement. The first nonzero one, checked in head, neck,
	/// lung, body order, is the one shown in the objective text.
	/// </summary>
	public int headShots;
	public int neckShots;
	public int lungShots;
	public int bodyShots;

	/// <summary>
	/// Money per counted hit, paid with reward when the level clears.
	/// </summary>
	public int headShotBonus = 1000;
	public int neckShotBonus = 500;
	public int bodyShotBonus = 200;
	public int lungShotBonus = 800;
	public int reward = 100;

	public bool stampede;
	public bool timedLevel;
	/// <summary>
	/// The countdown only runs while this is true; Start clears it and nothing in this class sets
	/// it.
	/// </summary>
	[HideInInspector] public bool timerStart;
	public float levelTime = 60;

	public string objective_UK = "";
	public string objective_Chineese = "";
	public string objective_French = "";
	public string objective_Spanish = "";
	public string objective_Portuguese = "";

	public AudioClip click1;
	public AudioClip click2;

	//Private Variables

	private AudioSource myAudio;
	private PlayerControl playerControl;
	/// <summary>
	/// Progress for this level, compared against the public quotas; all start at 0 in Start.
	/// </summary>
	private int headShotsCurrent;
	private int neckShotsCurrent;
	private int lungShotsCurrent;
	private int bodyShotsCurrent;
	private int animalsCurrent;
	/// <summary>
	/// Latch so Update starts the GameOver coroutine only once, even though gameOver stays true.
	/// </summary>
	private bool gameIsOver;
	private bool levelIsClear;
	/// <summary>
	/// Delay handed to GameOver: 2 after the last animal dies, 0 after the last one is destroyed or
	/// the timer runs out.
	/// </summary>
	private float gameOverWait;
	/// <summary>
	/// One-shot guards, so each of these paths writes its PlayerPrefs flag at most once; Resume
	/// re-arms Pause_Ads.
	/// </summary>
	private bool Clear_Ads;
	private bool GameOver_Ads;
	private bool Pause_Ads;
	private int Rand_Numbers;

	void Start()
	{
		if (timedLevel)
		{
			levelTimeText.gameObject.SetActive(true);
		}
		else
		{
			levelTimeText.gameObject.SetActive(false);
		}
		// A stored Shadows value of 0 turns shadows off; any other value, including a missing key,
		// uses hard shadows. The button label offers the opposite action.
		if (PlayerPrefs.GetInt("Shadows") == 0)
		{
			directionalLight.shadows = LightShadows.None;

			if (PlayerPrefs.GetInt("LanguageSelection") == 0 || PlayerPrefs.GetInt("LanguageSelection") == 5)
			{
				shadowsText.text = "ENABLE SHADOWS";
			}
			else if (PlayerPrefs.GetInt("LanguageSelection") == 1)
			{
				shadowsText.text = "启用画面";
			}
			else if (PlayerPrefs.GetInt("LanguageSelection") == 2)
			{
				shadowsText.text = "ACTIVER LES OMBRES";
			}
			else if (PlayerPrefs.GetInt("LanguageSelection") == 3)
			{
				shadowsText.text = "HABILITAR SOMBRAS";
			}
			else
			{
				shadowsText.text = "HABILITAR SOMBRAS";
			}
		}
		else
		{
			directionalLight.shadows = LightShadows.Hard;

			if (PlayerPrefs.GetInt("LanguageSelection") == 0 || PlayerPrefs.GetInt("LanguageSelection") == 5)
			{
				shadowsText.text = "DISABLE SHADOWS";
			}
			else if (PlayerPrefs.GetInt("LanguageSelection") == 1)
			{
				shadowsText.text = "禁用阴影";
			}
			else if (PlayerPrefs.GetInt("LanguageSelection") == 2)
			{
				shadowsText.text = "Désactiver les ombres";
			}
			else if (PlayerPrefs.GetInt("LanguageSelection") == 3)
			{
				shadowsText.text = "DESACTIVAR LAS SOMBRAS";
			}
			else
			{
				shadowsText.text = "DESATIVAR SOMBRAS";
			}
		}
		// Arms the guards and clears the stored flags so values from a previous level don't carry
		// over.
		Clear_Ads = true;
		GameOver_Ads = true;
		Pause_Ads = true;
		PlayerPrefs.SetInt("adss_clear", 0);
		PlayerPrefs.SetInt("adss_gameover", 0);
		PlayerPrefs.SetInt("adss_pause", 0);
		PlayerPrefs.SetInt("ShowInterstitial", 0);

		if (PlayerPrefs.GetInt("LanguageSelection") == 0 || PlayerPrefs.GetInt("LanguageSelection") == 5)
		{
			objectiveText.text = objective_UK;
		}
		else if (PlayerPrefs.GetInt("LanguageSelection") == 1)
		{
			objectiveText.text = objective_Chineese;
		}
		else if (PlayerPrefs.GetInt("LanguageSelection") == 2)
		{
			objectiveText.text = objective_French;
		}
		else if (PlayerPrefs.GetInt("LanguageSelection") == 3)
		{
			objectiveText.text = objective_Spanish;
		}
		else
		{
			objectiveText.text = objective_Portuguese;
		}


		rewardText.text = reward.ToString();
		rewardText2.text = reward.ToString();
		UpdateObjectiveText();
		Time.timeScale = 1;
		// Keeps the physics step proportional to the time scale; Update applies the same rule
		// during slow motion.
		Time.fixedDeltaTime = 0.02f * Time.timeScale;
		// Static flags must be reset here because they keep their values from the previous scene.
		gameOver = false;
		levelClear = false;
		death = false;
		timerStart = false;
		actionCam = false;
		headShotsCurrent = 0;
		neckShotsCurrent = 0;
		lungShotsCurrent = 0;
		bodyShotsCurrent = 0;
		animalsCurrent = 0;
		gameOverWait = 0;
	}

	void UpdateObjectiveText () {

		//Display the number of kills required
		int current = 0;
		int required = 0;

		// Picks which counter the objective shows. For example, with headShots 0 and neckShots 3,
		// the text shows neck hits out of 3.
		if (headShots > 0)
		{
			current = headShotsCurrent;
			required = headShots;
		}
		else if (neckShots > 0)
		{
			current = neckShotsCurrent;
			required = neckShots;
		}
		else if (lungShots > 0)
		{
			current = lungShotsCurrent;
			required = lungShots;
		}
		else if (bodyShots > 0)
		{
			current = bodyShotsCurrent;
			required = bodyShots;
		}
		else
		{
			current = animalsCurrent;
			required = animals;
		}

		// Clamps the display so extra hits never read past the goal: 3 head hits against a quota
		// of 2 shows "(2/2)".
		if (current > required)
		{
			current = required;
		}

		if (PlayerPrefs.GetInt("LanguageSelection") == 0 || PlayerPrefs.GetInt("LanguageSelection") == 5)
		{
			gameplayObjectiveText.text = objective_UK + " (" + current + "/" + required + ")";
			objectiveText2.text = objective_UK + " (" + current + "/" + required + ")";
			objectiveText3.text = objective_UK + " (" + current + "/" + required + ")";
			objectiveText4.text = objective_UK + " (" + current + "/" + required + ")";
		}
		else if (PlayerPrefs.GetInt("LanguageSelection") == 1)
		{
			gameplayObjectiveText.text = objective_Chineese + " (" + current + "/" + required + ")";
			objectiveText2.text = objective_Chineese + " (" + current + "/" + required + ")";
			objectiveText3.text = objective_Chineese + " (" + current + "/" + required + ")";
			objectiveText4.text = objective_Chineese + " (" + current + "/" + required + ")";
		}
		else if (PlayerPrefs.GetInt("LanguageSelection") == 2)
		{
			gameplayObjectiveText.text = objective_French + " (" + current + "/" + required + ")";
			objectiveText2.text = objective_French + " (" + current + "/" + required + ")";
			objectiveText3.text = objective_French + " (" + current + "/" + required + ")";
			objectiveText4.text = objective_French + " (" + current + "/" + required + ")";
		}
		else if (PlayerPrefs.GetInt("LanguageSelection") == 3)
		{
			gameplayObjectiveText.text = objective_Spanish + " (" + current + "/" + required + ")";
			objectiveText2.text = objective_Spanish + " (" + current + "/" + required + ")";
			objectiveText3.text = objective_Spanish + " (" + current + "/" + required + ")";
			objectiveText4.text = objective_Spanish + " (" + current + "/" + required + ")";
		}
		else
		{
			gameplayObjectiveText.text = objective_Portuguese + " (" + current + "/" + required + ")";
			objectiveText2.text = objective_Portuguese + " (" + current + "/" + required + ")";
			objectiveText3.text = objective_Portuguese + " (" + current + "/" + required + ")";
			objectiveText4.text = objective_Portuguese + " (" + current + "/" + required + ")";
		}
	}

	void OnEnable () {
		// Static events hold a reference to this instance, so OnDisable must remove exactly these
		// handlers, or a destroyed controller would keep receiving calls after a reload.
		AnimalAI.animalGotHit += AnimalHit;
		AnimalAI.animalDeath += AnimalDeath;
		AnimalAI.animalDestroyed += AnimalDestroyed;
		GunControl.levelClearCheck += LevelClearCheck;
		GunControl.disableGameplayMenu += DisableGameplayMenu;
	}
	
	void OnDisable () {
		AnimalAI.animalGotHit -= AnimalHit;
		AnimalAI.animalDeath -= AnimalDeath;
		AnimalAI.animalDestroyed -= AnimalDestroyed;
		GunControl.levelClearCheck -= LevelClearCheck;
		GunControl.disableGameplayMenu -= DisableGameplayMenu;
	}
	
	void Awake () {
		 // Runs before Start and before any button handler, which all rely on myAudio.
		 playerControl = GetComponent<PlayerControl>();
		 myAudio = GetComponent<AudioSource>();

	}

	public void ToggleShadows () {

		myAudio.PlayOneShot(click1);
		
		// Flips between Hard and None, saves the choice under Shadows for the next Start, and
		// relabels the button.
		if (directionalLight.shadows == LightShadows.Hard) {
			directionalLight.shadows = LightShadows.None;
			PlayerPrefs.SetInt("Shadows", 0);

			if (PlayerPrefs.GetInt("LanguageSelection") == 0 || PlayerPrefs.GetInt("LanguageSelection") == 5)
			{
				shadowsText.text = "ENABLE SHADOWS";
			}
			else if (PlayerPrefs.GetInt("LanguageSelection") == 1)
			{
				shadowsText.text = "启用画面";
			}
			else if (PlayerPrefs.GetInt("LanguageSelection") == 2)
			{
				shadowsText.text = "ACTIVER LES OMBRES";
			}
			else if (PlayerPrefs.GetInt("LanguageSelection") == 3)
			{
				shadowsText.text = "HABILITAR SOMBRAS";
			}
			else
			{
				shadowsText.text = "HABILITAR SOMBRAS";
			}
		}
		else {
			directionalLight.shadows = LightShadows.Hard;
			PlayerPrefs.SetInt("Shadows", 1);

			if (PlayerPrefs.GetInt("LanguageSelection") == 0 || PlayerPrefs.GetInt("LanguageSelection") == 5)
			{
				shadowsText.text = "DISABLE SHADOWS";
			}
			else if (PlayerPrefs.GetInt("LanguageSelection") == 1)
			{
				shadowsText.text = "禁用阴影";
			}
			else if (PlayerPrefs.GetInt("LanguageSelection") == 2)
			{
				shadowsText.text = "Désactiver les ombres";
			}
			else if (PlayerPrefs.GetInt("LanguageSelection") == 3)
			{
				shadowsText.text = "DESACTIVAR LAS SOMBRAS";
			}
			else
			{
				shadowsText.text = "DESATIVAR SOMBRAS";
			}
		}
	}

	void Update () {

		// The countdown stops as soon as either outcome is set. It clamps at 0 and sets gameOver,
		// which the block below picks up in the same frame.
		if (timedLevel && !gameOver && !levelClear && timerStart)
		{
			levelTime -= Time.deltaTime;
			if (levelTime <= 0)
			{
				levelTime = 0;
				gameOver = true;
			}

			// Example: 75.4 seconds gives mins 1.256 and secs 15.4, which both floor down to show
			// "01:15".
			var mins = levelTime/60;
			var secs = levelTime%60;
			levelTimeText.text = string.Format("{0:00}:{1:00}", Mathf.FloorToInt(mins),Mathf.FloorToInt(secs));
		}

		// A clear that is already in progress takes priority, and game over is held back while
		// actionCam is true.
		if (!gameIsOver && gameOver && !levelClear && !actionCam) {
			
			gameIsOver = true;
			if (death) {
				// WaitForSeconds counts scaled time, so at 0.05 scale the 0.3 second wait lasts
				// about 6 real seconds of slow motion before the menu appears.
				StartCoroutine(GameOver(0.3f));
				gameplayMenu.gameObject.SetActive(false);
				Time.timeScale=0.05f;
				Time.fixedDeltaTime = 0.02f * Time.timeScale;
			}
			else {
				StartCoroutine(GameOver(gameOverWait));
			}
		}
	}

	/// <summary>
	/// Handler for GunControl.disableGameplayMenu; it ignores its argument and always returns
	/// false.
	/// </summary>
	bool DisableGameplayMenu (string nothing) {
		gameplayMenu.gameObject.SetActive(false);
		return false;
	}

	public void StartGame () {
		// Removes the current main camera, enables the tutorial if one is assigned, spawns the
		// player and then shows the gameplay menu.
		Destroy(Camera.main.gameObject);

		if (tutorial) {
			tutorial.enabled = true;
		}

		playerControl.InstantiatePlayer();
		menuManager.ChangeMenu(gameplayMenu);
	}

	void AnimalHit (string tag) {

		// Tag is the body part that was hit. Only Head also updates the lifetime HeadShots totals
		// in PlayerPrefs, and an unknown tag spawns no popup but still refreshes the text and runs
		// the clear check.
		switch (tag) {
			case "Head":
				PlayerPrefs.SetInt("HeadShots",PlayerPrefs.GetInt("HeadShots") + 1);
				PlayerPrefs.SetInt("HeadShotsScore",PlayerPrefs.GetInt("HeadShotsScore") + 100);
				headShotsCurrent++;
				GameObject go = Instantiate(headShotText);
				// Popups attach to the gameplay menu while it is visible, otherwise to the menu
				// manager, and are removed after 2 seconds.
				if (gameplayMenu.gameObject.activeInHierarchy) {
					go.transform.SetParent(gameplayMenu.transform);
				}
				else {
					go.transform.SetParent(menuManager.transform);
				}
				Destroy(go,2);
				break;
			
			case "Neck":
				neckShotsCurrent++;
				go = Instantiate(neckShotText);
				if (gameplayMenu.gameObject.activeInHierarchy) {
					go.transform.SetParent(gameplayMenu.transform);
				}
				else {
					go.transform.SetParent(menuManager.transform);
				}
				Destroy(go,2);
				break;
			
			case "Lung":
				lungShotsCurrent++;
				go = Instantiate(lungShotText);
				if (gameplayMenu.gameObject.activeInHierarchy) {
					go.transform.SetParent(gameplayMenu.transform);
				}
				else {
					go.transform.SetParent(menuManager.transform);
				}
				Destroy(go,2);
				break;
			
			case "Body":
				bodyShotsCurrent++;
				go = Instantiate(bodyShotText);
				if (gameplayMenu.gameObject.activeInHierarchy) {
					go.transform.SetParent(gameplayMenu.transform);
				}
				else {
					go.transform.SetParent(menuManager.transform);
				}
				Destroy(go,2);
				break;
			
			// Leg hits show a popup but count toward no quota.
			case "Leg":
				go = Instantiate(legShotText);
				if (gameplayMenu.gameObject.activeInHierarchy) {
					go.transform.SetParent(gameplayMenu.transform);
				}
				else {
					go.transform.SetParent(menuManager.transform);
				}
				Destroy(go,2);
				break;
		}

		UpdateObjectiveText();

		//Check if the enviroment has been cleared.
		if (animalsCurrent >= animals &&
		    headShots <= headShotsCurrent &&
		    neckShots <= neckShotsCurrent &&
		    bodyShots <= bodyShotsCurrent &&
		    lungShots <= lungShotsCurrent &&
		    !levelClear) {
			
			// levelClear is set before the coroutine starts, so another hit or death during the 2
			// second wait cannot start a second LevelClear. The same check runs in AnimalDeath.
			levelClear = true;
			levelIsClear = true;
			StartCoroutine(LevelClear(2));
		}
	} 

	void AnimalDeath (string tag) {
		// The clear check runs before the out-of-animals check, so when the last available animal
		// also meets the goal, levelClear is already set and game over is skipped.
		PlayerPrefs.SetInt("MaxKills",PlayerPrefs.GetInt("MaxKills") + 1);
		PlayerPrefs.SetInt("MaxKillsScore",PlayerPrefs.GetInt("MaxKillsScore") + 100);
		animalsCurrent++;
		animalsAvailable--;

		//Check if the enviroment has been cleared.
		if (animalsCurrent >= animals &&
			headShots <= headShotsCurrent &&
			neckShots <= neckShotsCurrent &&
			bodyShots <= bodyShotsCurrent &&
			lungShots <= lungShotsCurrent &&
		    !levelClear) {

			levelClear = true;
			levelIsClear = true;
			StartCoroutine(LevelClear(2));
		}

		// Running out of animals ends the level with a 2 second delay; stampede levels never end
		// this way.
		if (animalsAvailable <= 0 && !gameOver && !levelClear && !stampede) {
			gameOverWait = 2;
			gameOver = true;
		}

		UpdateObjectiveText();

	}

	void AnimalDestroyed (string tag) {
		// Same rule as a death, but without counting a kill and with no delay.
		animalsAvailable--;
		if (animalsAvailable <= 0 && !gameOver && !levelClear && !stampede) {
			gameOverWait = 0;
			gameOver = true;
		}
	}

	bool LevelClearCheck (string tag) {

		bool isHeadClear = false;
		bool isBodyClear = false;
		bool isNeckClear = false;
		bool isLungClear = false;

		// Predicts whether the coming kill with this tag would clear the level. That is only
		// possible when exactly one more death is needed and every quota is already met or met by
		// one more hit of that part. Example: animals 3, animalsCurrent 2, headShots 1,
		// headShotsCurrent 0 and tag Head gives 0 + 1 >= 1, so true.
		if (animalsCurrent + 1 == animals) {
			if (headShotsCurrent >= headShots) {
				isHeadClear = true;
			}

			if (neckShotsCurrent >= neckShots) {
				isNeckClear = true;
			}
		
			if (bodyShotsCurrent >= bodyShots) {
				isBodyClear = true;
			}

			if (lungShotsCurrent >= lungShots) {
				isLungClear = true;
			}

			switch (tag) {
				case "Head":
					if (headShotsCurrent + 1 >= headShots) {
						isHeadClear = true;
					}
					break;
			
				case "Neck":
					if (neckShotsCurrent + 1 >= neckShots) {
						isNeckClear = true;
					}
					break;
			
				case "Body":
					if (bodyShotsCurrent + 1 >= bodyShots) {
						isBodyClear = true;
					}
					break;
			
				case "Lung":
					if (lungShotsCurrent + 1 >= lungShots) {
						isLungClear = true;
					}
					break;
			}
		}

		// Returns false once the level is already cleared.
		return isHeadClear && isNeckClear && isBodyClear && isLungClear && !levelClear;
	}


	//Game Play Control
	
	public void Pause () {

		myAudio.PlayOneShot(click1);
		myMoneyText3.text = PlayerPrefs.GetInt("MyMoney").ToString();
		rewardText3.text = reward.ToString();
		menuManager.ChangeMenu(pauseMenu);
		// A tiny scale instead of 0 nearly stops gameplay; Resume restores it to 1.
		Time.timeScale=0.0000001f;

		// Sets adss_gameover only on the first pause after each resume.
		if (Pause_Ads == true)
		{
			PlayerPrefs.SetInt("adss_gameover", 1);
			Pause_Ads = false;
		}
	}

	public void Resume () {

		Pause_Ads = true;
		myAudio.PlayOneShot(click2);
		menuManager.ChangeMenu(gameplayMenu);
		Time.timeScale=1;
	}

	public void Restart () {
		myAudio.PlayOneShot(click2);
		menuManager.ChangeMenu(loadingMenu);
		// Reloads the current scene by index while the loading menu is shown.
		Application.LoadLevelAsync(Application.loadedLevel);

	}

	public void Next () {
		myAudio.PlayOneShot(click2);
		menuManager.ChangeMenu(loadingMenu);
		// Panel tells the main menu scene which panel to open: 1 after a campaign level, 2
		// otherwise, and 0 from MainMenu.
		if (PlayerPrefs.GetInt("CampaignLoaded") == 1) {
			PlayerPrefs.SetInt("Panel",1);
		}
		else {
			PlayerPrefs.SetInt("Panel",2);
		}
		Application.LoadLevelAsync("MainMenu");
	}

	public void MainMenu () {
		myAudio.PlayOneShot(click2);
		menuManager.ChangeMenu(loadingMenu);
		PlayerPrefs.SetInt("Panel",0);
		Application.LoadLevelAsync("MainMenu");
	}

	public void Credits () {
		myAudio.PlayOneShot(click2);
		menuManager.ChangeMenu(loadingMenu);
		Application.LoadLevelAsync("Credits");

	}
	
	IEnumerator GameOver (float wait) {
		// Waits in scaled time, so the delay stretches if the time scale has been lowered.
		yield return new WaitForSeconds(wait);
		gameOverEvent();

		// Sets the flag once when the scene is named Level1 to Level50.
		for (int level = 1; level <= 50; level++)
		{
			if (Application.loadedLevelName == "Level" + level && GameOver_Ads)
			{
				PlayerPrefs.SetInt("adss_gameover", 1);
				GameOver_Ads = false;
			}
		}

		// Outside the campaign the loop body ignores challenge, so its first pass sets the flag
		// unless the loop above already did.
		if (PlayerPrefs.GetInt("CampaignLoaded") == 0)
		{
			for (int challenge = 1; challenge <= 20; challenge++)
			{
				if (GameOver_Ads)
				{
					PlayerPrefs.SetInt("adss_gameover", 1);
					GameOver_Ads = false;
				}
			}
		}

		menuManager.ChangeMenu(gameOverMenu);
		myMoneyText2.text = PlayerPrefs.GetInt("MyMoney").ToString();
		// Leaves time nearly frozen behind the game over menu; the scene reload in Restart or Next
		// resets it in Start.
		Time.timeScale=0.0000001f;
	}
	
	IEnumerator LevelClear (float wait) {
		yield return new WaitForSeconds(wait);
		// Every clear adds 100 to LevelScore, before any scene-specific unlocks.
		PlayerPrefs.SetInt("LevelScore",PlayerPrefs.GetInt("LevelScore") + 100);
		if (PlayerPrefs.GetInt("CampaignLoaded") == 1) {
			// Stores the next level number: clearing Level12 stores 13. Level50 is outside this
			// range and is handled below.
			for (int level = 1; level < 50; level++) {
				if (Application.loadedLevelName == "Level" + level) {
					PlayerPrefs.SetInt("Campaign",level + 1);
					if (Clear_Ads == true)
					{
						PlayerPrefs.SetInt("adss_gameover", 1);
						Clear_Ads = false;
						
					}
				}
			}
		}
		else {
			// ChallengeUnlocked only ever rises, so replaying an earlier challenge cannot lower
			// it.
			for (int challenge = 1; challenge < 20; challenge++) {
				if (Application.loadedLevelName == "Challenge" + challenge && PlayerPrefs.GetInt("ChallengeUnlocked") < challenge + 1) {
					PlayerPrefs.SetInt("ChallengeUnlocked",challenge + 1);
				}

				if (Clear_Ads == true)
				{
					PlayerPrefs.SetInt("adss_clear", 1);
					Clear_Ads = false;

				}
			}
		}
		// Only one of these keys can be written per clear, chosen by the exact scene name.
		if (Application.loadedLevelName == "Level50") {
			PlayerPrefs.SetInt("CampaignComplete",1);
		}
		else if (Application.loadedLevelName == "Challenge20") {
			PlayerPrefs.SetInt("ChallengesComplete",1);
		}
		else if (Application.loadedLevelName == "Level1") {
			PlayerPrefs.SetInt("ZoomUnlocked",1);
		} 
		else if (Application.loadedLevelName == "Level5") {
			PlayerPrefs.SetInt("UnlockedThermalVision",1);
		} 
		else if (Application.loadedLevelName == "Level7") {
			PlayerPrefs.SetInt("MagazineUnlocked",1);
		} 
		else if (Application.loadedLevelName == "Level10") {
			PlayerPrefs.SetInt("GunsUnlocked",1);
		} 
		levelCompleteEvent();

		// Bonuses use hit counts without clamping. Example: 2 head and 1 neck hit give 2000 + 500
		// = 2500, and adding the reward of 100 raises MyMoney by 2600.
		int headShotsBonus = headShotsCurrent * headShotBonus;
		int neckShotsBonus = neckShotsCurrent * neckShotBonus;
		int lungShotsBonus = lungShotsCurrent * lungShotBonus;
		int bodyShotsBonus = bodyShotsCurrent * bodyShotBonus;
		int totalBonus = headShotsBonus + neckShotsBonus + lungShotsBonus + bodyShotsBonus;
		PlayerPrefs.SetInt("MyMoney",PlayerPrefs.GetInt("MyMoney") + totalBonus + reward);
		headShotBonusText.text = headShotsBonus.ToString();
		neckShotBonusText.text = neckShotsBonus.ToString();
		bodyShotBonusText.text = bodyShotsBonus.ToString();
		lungShotBonusText.text = lungShotsBonus.ToString();
		totalBonusText.text = totalBonus.ToString();
		myMoneyText.text = PlayerPrefs.GetInt("MyMoney").ToString();
		menuManager.ChangeMenu(levelClearMenu);
		// Nearly freezes time behind the level clear menu.
		Time.timeScale=0.0000001f;
	}

}
