/*
 * Drives the menus through text commands and checks PlayerPrefs together with the returned text,
 * which holds lines such as "shown X", "hidden X", "X text: Y" and "refused: command". Each test
 * seeds PlayerPrefs before Open or Begin, because the expected values depend on what is already
 * saved. The waits move game time forward by a given number of seconds. The energy and coin tests
 * also write past timestamps in invariant format to simulate time spent with the game closed.
 */
using System;
using System.Globalization;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void SplashScreensLeadToTheMainMenu()
	{
		// A saved Panel of 2 must be cleared to 0 by the time the second splash scene shows.
		PlayerPrefs.SetInt("Panel", 2);
		Assert.Contains("scene Splash", game.Begin());
		// Before the language scene exists, the LoadScene command has no button to press.
		Assert.Contains("no button for SplashScene.LoadScene", Do("SplashScene.LoadScene"));
		Assert.Contains("scene FeatureGraphic", Do("wait 4"));
		Assert.Equal(0, PlayerPrefs.GetInt("Panel"));
		// FeatureGraphic lasts 5 seconds: nothing changes at 4.9 seconds, and the language scene
		// appears after 0.1 more. After LoadScene, the main menu arrives between 3.9 and 4.1
		// seconds.
		Assert.DoesNotContain("scene", Do("wait 4.9"));
		Assert.Contains("scene SelectionLanguageScene", Do("wait 0.1"));
		Do("SplashScene.LoadScene");
		Assert.DoesNotContain("scene", Do("wait 3.9"));
		Assert.Contains("scene MainMenu", Do("wait 0.2"));
	}

	[Fact]
	public void FirstStartSetsDefaultsAndShowsValues()
	{
		// With nothing saved, opening the menu writes these first-start defaults. The energy bar
		// starts full at 10 energy.
		string shown = Open("MainMenu");
		Assert.Equal(1, PlayerPrefs.GetInt("Campaign"));
		Assert.Equal(1, PlayerPrefs.GetInt("ChallengeUnlocked"));
		Assert.Equal(10, PlayerPrefs.GetInt("Energy"));
		Assert.Equal(1, PlayerPrefs.GetInt("Shadows"));
		Assert.Equal(5000, PlayerPrefs.GetInt("SpecialSniperPrice"));
		Assert.Contains("shown MainPanel", shown);
		Assert.Contains("MainPanel/Money text: 0", shown);
		Assert.Contains("MainPanel/EnergyBar fill: 1", shown);
		Assert.Contains("SettingsPanel/Sound/Label text: DISABLE SOUND", Do("MainMenuScript.SettingsPanel"));
	}

	[Theory]
	[InlineData(2, "Son désactivé", "Désactiver les ombres")]
	[InlineData(1, "禁用声音", "禁用阴影")]
	[InlineData(9, "Som desativado", "DESATIVAR SOMBRAS")]
	public void LabelsFollowTheSavedLanguage(int language, string sound, string shadows)
	{
		PlayerPrefs.SetInt("LanguageSelection", language);
		Open("MainMenu");
		string shown = Do("MainMenuScript.SettingsPanel");
		Assert.Contains("Sound/Label text: " + sound, shown);
		Assert.Contains("Shadows/Label text: " + shadows, shown);
	}

	[Theory]
	[InlineData(1, "CampaignPanel")]
	[InlineData(2, "ChallengesPanel")]
	[InlineData(7, "ChallengesPanel")]
	public void SavedPanelPicksTheFirstMenu(int panel, string menu)
	{
		PlayerPrefs.SetInt("Panel", panel);
		string shown = Open("MainMenu");
		Assert.Contains("shown " + menu, shown);
		Assert.DoesNotContain("shown MainPanel", shown);
	}

	[Fact]
	public void NavigationShowsOneMenuAtATime()
	{
		Open("MainMenu");
		string store = Do("MainMenuScript.StorePanel");
		Assert.Contains("shown StorePanel", store);
		Assert.Contains("hidden MainPanel", store);
		// The campaign button is refused while the store is open, because only the visible menu
		// accepts input.
		Assert.Contains("refused: MainMenuScript.CampaignPanel", Do("MainMenuScript.CampaignPanel"));
		Assert.Contains("shown MainPanel", Do("MainMenuScript.Back"));
		Assert.Contains("shown BuyCoinsPanel", Do("MainMenuScript.BuyCoins"));
		Assert.Contains("hidden BuyCoinsPanel", Do("MainMenuScript.DisableCoinsPanel"));
		Assert.Contains("open https://play.google.com/store/apps/developer", Do("MainMenuScript.MoreApps"));
		Assert.Contains("open https://play.google.com/store/apps/details", Do("MainMenuScript.RateUs"));
		Assert.Contains("shown ExitPanel", Do("MainMenuScript.ExitPanel"));
		Assert.Contains("hidden ExitPanel", Do("MainMenuScript.DontExit"));
		// The exit dialog is reopened first because DontExit hid it.
		Do("MainMenuScript.ExitPanel");
		Assert.Contains("quit", Do("MainMenuScript.Exit"));
		Assert.True(game.Over);
	}

	[Fact]
	public void CreditsLoadsItsScene()
	{
		Open("MainMenu");
		Assert.Contains("scene Credits", Do("MainMenuScript.Credits"));
	}

	[Fact]
	public void SettingsToggleSoundAndShadows()
	{
		Open("MainMenu");
		Do("MainMenuScript.SettingsPanel");
		string off = Do("MainMenuScript.ToggleSound");
		Assert.Equal(0f, AudioListener.volume);
		// Each label names what the next press will do. Sound switches the listener volume between
		// 0 and 1, and shadows switch the saved 0/1 flag.
		Assert.Contains("Sound/Label text: ENABLE SOUND", off);
		Assert.Contains("Sound/Label text: DISABLE SOUND", Do("MainMenuScript.ToggleSound"));
		Assert.Equal(1f, AudioListener.volume);
		Assert.Contains("Shadows/Label text: ENABLE SHADOWS", Do("MainMenuScript.ToggleShadows"));
		Assert.Equal(0, PlayerPrefs.GetInt("Shadows"));
		Assert.Contains("Shadows/Label text: DISABLE SHADOWS", Do("MainMenuScript.ToggleShadows"));
		Assert.Equal(1, PlayerPrefs.GetInt("Shadows"));
	}

	[Fact]
	public void CampaignLoadoutAndStartHunt()
	{
		Open("MainMenu");
		// Stepping +1 from the default gun reaches the special sniper. It is locked, so Hunt is
		// disabled and its command is refused.
		string special = Do("MainMenuScript.CampaignPanel") + Do("CampaignPanelScript.ChangeGun 1");
		Assert.Contains("shown CampaignPanel/SpecialSniper", special);
		Assert.Contains("shown CampaignPanel/lockImage", special);
		Assert.Contains("CampaignPanel/Hunt button: not interactable", special);
		Assert.Contains("refused: CampaignPanelScript.StartHunt", Do("CampaignPanelScript.StartHunt"));
		string rifle = Do("CampaignPanelScript.ChangeGun -1");
		Assert.Contains("shown CampaignPanel/HuntingRifle", rifle);
		Assert.Contains("CampaignPanel/Hunt button: interactable", rifle);
		// Zoom is not unlocked, so ChangeZoom leaves it at 0.
		Do("CampaignPanelScript.ChangeZoom");
		Assert.Equal(0, PlayerPrefs.GetInt("Zoom"));
		Do("CampaignPanelScript.StartHunt");
		// A hunt costs one energy, from 10 to 9, and loads the level that matches Campaign 1.
		Assert.Equal(9, PlayerPrefs.GetInt("Energy"));
		Assert.Equal("Level1", Engine.loadedLevelName);
	}

	[Fact]
	public void LoadoutStepsWithinTheUnlockLevels()
	{
		PlayerPrefs.SetInt("ZoomUnlocked", 1);
		PlayerPrefs.SetInt("MagazineUnlocked", 2);
		Open("MainMenu");
		Do("MainMenuScript.CampaignPanel");
		// With ZoomUnlocked at 1, zoom cycles from x1 to x2 and back to x1.
		Assert.Contains("Zoom/Label text: ZOOM x2", Do("CampaignPanelScript.ChangeZoom"));
		Do("CampaignPanelScript.ChangeThermal");
		// Thermal does not change until UnlockedThermalVision is saved. Because that pref is set
		// after Open, the check happens when the button is pressed.
		Assert.Equal(0, PlayerPrefs.GetInt("Thermal"));
		PlayerPrefs.SetInt("UnlockedThermalVision", 1);
		Assert.Contains("Thermal/Label text: THERMAL VISION ON", Do("CampaignPanelScript.ChangeThermal"));
		string back = Do("CampaignPanelScript.ChangeZoom");
		Assert.Contains("Zoom/Label text: ZOOM x1", back);
		// Going back to zoom x1 hides the thermal option.
		Assert.Contains("hidden CampaignPanel/Thermal", back);
		// With MagazineUnlocked at 2, the magazine cycles x1, x3, x5 and back to x1.
		Assert.Contains("Magazine/Label text: MAGAZINE x3", Do("CampaignPanelScript.ChangeMagazine"));
		Assert.Contains("Magazine/Label text: MAGAZINE x5", Do("CampaignPanelScript.ChangeMagazine"));
		Assert.Contains("Magazine/Label text: MAGAZINE x1", Do("CampaignPanelScript.ChangeMagazine"));
		// One step down from the rifle gives the shotgun, which hides the zoom option.
		string shotgun = Do("CampaignPanelScript.ChangeGun -1");
		Assert.Contains("hidden CampaignPanel/Zoom", shotgun);
		Assert.Contains("shown CampaignPanel/Shotgun", shotgun);
	}

	[Fact]
	public void NoEnergyBlocksTheHuntAndInfiniteEnergyIsNotSpent()
	{
		// FirstTime 1 skips the first-start defaults, so the saved energy of 0 is kept.
		PlayerPrefs.SetInt("FirstTime", 1);
		PlayerPrefs.SetInt("Energy", 0);
		Open("MainMenu");
		string panel = Do("MainMenuScript.CampaignPanel");
		Assert.Contains("CampaignPanel/EnergyNote text: NOT ENOUGH ENERGY", panel);
		Assert.Contains("refused: CampaignPanelScript.StartHunt", Do("CampaignPanelScript.StartHunt"));
		PlayerPrefs.SetInt("Energy", 3);
		PlayerPrefs.SetInt("InfiniteEnergy", 1);
		PlayerPrefs.SetInt("Campaign", 4);
		// Going back and reopening makes the campaign panel read the new prefs. With
		// InfiniteEnergy set, energy stays at 3, and Campaign 4 picks Level4.
		Do("MainMenuScript.Back");
		Do("MainMenuScript.CampaignPanel");
		Do("CampaignPanelScript.StartHunt");
		Assert.Equal(3, PlayerPrefs.GetInt("Energy"));
		Assert.Equal("Level4", Engine.loadedLevelName);
	}

	[Fact]
	public void ChallengesForceLoadoutAndPage()
	{
		PlayerPrefs.SetInt("ChallengeUnlocked", 12);
		PlayerPrefs.SetInt("Gun", 1);
		Open("MainMenu");
		string list = Do("MainMenuScript.ChallengesPanel");
		// With 12 challenges unlocked, the list opens on page 1 and the saved gun 1 is forced to
		// 2.
		Assert.Contains("ChallengeList page: 1", list);
		Assert.Equal(2, PlayerPrefs.GetInt("Gun"));
		ChallengesScript.ChallengeStruct[] marks = Find<ChallengesScript>().challenges;
		// The array is 0-based. Challenge 12 (index 11) glows and is unlocked but not complete,
		// index 10 is complete, and index 12 is locked.
		Assert.True(marks[11].glowIMG.enabled);
		Assert.True(marks[10].completeText.activeSelf);
		Assert.False(marks[11].completeText.activeSelf);
		Assert.False(marks[19].completeText.activeSelf);
		Assert.True(marks[12].lockIMG.enabled);
		Assert.False(marks[11].lockIMG.enabled);
		// Challenge 13 is past the unlocked count and is refused. Challenge 3 moves the list to
		// page 0, moves the glow and forces gun 0.
		Assert.Contains("refused: ChallengesScript.ChangeChallenge 13", Do("ChallengesScript.ChangeChallenge 13"));
		string third = Do("ChallengesScript.ChangeChallenge 3");
		Assert.Contains("ChallengeList page: 0", third);
		Assert.Contains("hidden ChallengesPanel/ChallengeList/Content/Challenge12/Glow", third);
		Assert.Equal(0, PlayerPrefs.GetInt("Gun"));
		Do("ChallengesScript.StartHunt");
		Assert.Equal(9, PlayerPrefs.GetInt("Energy"));
		// A challenge hunt costs energy like a campaign hunt, clears CampaignLoaded and loads the
		// matching Challenge level.
		Assert.Equal(0, PlayerPrefs.GetInt("CampaignLoaded"));
		Assert.Equal("Challenge3", Engine.loadedLevelName);
	}

	[Fact]
	public void StoreBuysWithMoneyAndRefusesWhatIsTooDear()
	{
		PlayerPrefs.SetInt("MyMoney", 3000);
		Open("MainMenu");
		Do("MainMenuScript.StorePanel");
		string dialog = Do("StorePanelScript.BuyUsingMoney ThermalVision");
		Assert.Contains("shown StorePanel/BuyMessage", dialog);
		Assert.Contains("StorePanel/BuyMessage/Cost text: 2500", dialog);
		string bought = Do("StorePanelScript.ConfirmBuy");
		// 3000 minus the 2500 thermal price leaves 500. The bought item then disappears from the
		// store.
		Assert.Equal(500, PlayerPrefs.GetInt("MyMoney"));
		Assert.Equal(1, PlayerPrefs.GetInt("UnlockedThermalVision"));
		Assert.Contains("hidden StorePanel/ThermalVision", bought);
		Assert.Contains("StorePanel/Money text: 500", bought);
		// The shotgun costs more than the 500 left, so only the warning shows and nothing is
		// unlocked.
		string dear = Do("StorePanelScript.BuyUsingMoney Shotgun");
		Assert.Contains("shown StorePanel/NotEnoughMessage", dear);
		Assert.Contains("Message text: YOU DON'T HAVE ENOUGH MONEY", dear);
		Assert.Contains("hidden StorePanel/NotEnoughMessage", Do("StorePanelScript.Close"));
		Assert.Equal(0, PlayerPrefs.GetInt("GunsUnlocked"));
	}

	[Fact]
	public void StoreBuysWithCoinsAndNoAdsFromTheMainMenu()
	{
		PlayerPrefs.SetInt("MyCoins", 30);
		PlayerPrefs.SetInt("FirstTime", 1);
		PlayerPrefs.SetInt("Energy", 2);
		Open("MainMenu");
		// The main-menu NoAds button opens the store with the 20-coin offer. Buying it leaves 10
		// coins and also deactivates that main-menu button.
		string dialog = Do("MainMenuScript.BuyNoAds");
		Assert.Contains("shown StorePanel", dialog);
		Assert.Contains("StorePanel/BuyMessage/Cost text: 20", dialog);
		string bought = Do("StorePanelScript.ConfirmBuy");
		Assert.Equal(10, PlayerPrefs.GetInt("MyCoins"));
		Assert.Contains("hidden StorePanel/NoAds", bought);
		Assert.False(Find<MainMenuScript>().noAdsButton.activeSelf);
		Do("MainMenuScript.StorePanel");
		Do("StorePanelScript.BuyUsingCoins RefillEnergy");
		// A refill costs 5 coins (10 to 5) and brings energy from 2 to a full 10. The 5 coins left
		// are not enough for Money10K.
		Do("StorePanelScript.ConfirmBuy");
		Assert.Equal(5, PlayerPrefs.GetInt("MyCoins"));
		Assert.Equal(10, PlayerPrefs.GetInt("Energy"));
		Assert.Contains("Message text: YOU DON'T HAVE ENOUGH GOLD COINS", Do("StorePanelScript.BuyUsingCoins Money10K"));
	}

	[Fact]
	public void EnergyRefillsAfterTheIntervalEvenWhileClosed()
	{
		PlayerPrefs.SetInt("FirstTime", 1);
		PlayerPrefs.SetInt("Energy", 0);
		// The timer must read 59:5x both under th-TH, whose default calendar is not Gregorian, and
		// after switching to en-US. Empty energy also schedules a notification.
		CultureInfo.CurrentCulture = new CultureInfo("th-TH");
		string shown = Open("MainMenu");
		Assert.Equal(1, PlayerPrefs.GetInt("EnergyNotificationScheduled"));
		Assert.Contains("MainPanel/EnergyTimer text: 59:5", shown);
		CultureInfo.CurrentCulture = new CultureInfo("en-US");
		Do("wait 1");
		Assert.StartsWith("59:5", Find<Notifications>().counter[0].text);
		// A timestamp 61 minutes old, read again from storage, is past the interval, so the next
		// check refills energy from 0 to 10 and hides the timer.
		PlayerPrefs.SetString("PreviousEnergyTime", DateTime.Now.AddMinutes(-61).ToString(CultureInfo.InvariantCulture));
		PlayerPrefs.Reload();
		string refilled = Do("wait 2");
		Assert.Equal(10, PlayerPrefs.GetInt("Energy"));
		Assert.Contains("shown EnergyRefilled", refilled);
		Assert.Contains("hidden MainPanel/EnergyTimer", refilled);
		Assert.Contains("hidden EnergyRefilled", Do("Notifications.DisableEnergyNotificationPanel"));
	}

	[Fact]
	public void ACoinComesEachInterval()
	{
		PlayerPrefs.SetInt("CoinsNotificationScheduled", 1);
		// The last coin time is 1441 minutes ago, one minute past a day. The coin is not granted
		// at Open but on the next timed check.
		PlayerPrefs.SetString("PreviousCoinsTime", DateTime.Now.AddMinutes(-1441).ToString(CultureInfo.InvariantCulture));
		Open("MainMenu");
		Assert.Equal(0, PlayerPrefs.GetInt("MyCoins"));
		string coin = Do("wait 2");
		Assert.Equal(1, PlayerPrefs.GetInt("MyCoins"));
		Assert.Contains("shown CoinReceived", coin);
		Assert.Contains("MainPanel/Coins text: 1", coin);
		Assert.Contains("hidden CoinReceived", Do("Notifications.DisableCoinsNotificationPanel"));
		// After the notice is closed, a further wait brings no new coin notice.
		Assert.DoesNotContain("CoinReceived", Do("wait 2"));
	}
}
