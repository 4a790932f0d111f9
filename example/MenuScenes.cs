// The engine's part: the menu scenes in build order, built in code with the objects and links the
// scripts expect. Art and sound are blank named placeholders; inspector values are plain numbers.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>
	/// Scenes are added in order: the four front scenes, Credits, and then the seventy hunt scenes.
	/// Session loads index 0 right after this.
	/// </summary>
	public static void Register()
	{
		// An expression lambda: it builds the splash object, sets startCall to true and discards
		// the value.
		Engine.AddScene("Splash", () => Build.Obj("Splash", null, typeof(SplashScene)).GetComponent<SplashScene>().startCall = true);
		Engine.AddScene("FeatureGraphic", () => Build.Obj("FeatureGraphic", null, typeof(FeatureGraphicScript)));
		// The language screen reuses SplashScene and adds only a Continue button wired to its
		// LoadScene.
		Engine.AddScene("SelectionLanguageScene", () =>
		{
			SplashScene splash = Build.Obj("SelectionLanguage", null, typeof(SplashScene)).GetComponent<SplashScene>();
			Build.Button("Continue", Build.Ui("Canvas", null).transform, splash, "LoadScene");
		});
		Engine.AddScene("MainMenu", MainMenu);
		// Credits builds nothing.
		Engine.AddScene("Credits", () => { });
		RegisterHunts();
	}

	/// <summary>
	/// All six menu scripts share one root object, so each button names its script by type, for
	/// example "StorePanelScript.BuyUsingMoney".
	/// </summary>
	static void MainMenu()
	{
		GameObject ctrl = Build.Obj("MainMenu", null, typeof(AudioSource), typeof(MainMenuScript), typeof(CampaignPanelScript), typeof(ChallengesScript), typeof(StorePanelScript), typeof(Notifications));
		var main = ctrl.GetComponent<MainMenuScript>();
		var campaign = ctrl.GetComponent<CampaignPanelScript>();
		var challenges = ctrl.GetComponent<ChallengesScript>();
		var store = ctrl.GetComponent<StorePanelScript>();
		var notes = ctrl.GetComponent<Notifications>();
		Transform canvas = Build.Ui("Canvas", null).transform;
		main.menuManager = Build.Ui("MenuManager", canvas, typeof(GameMenuManager)).GetComponent<GameMenuManager>();

		// These panels are animated, not direct. They stay active but start non-interactable, and
		// Session counts them as shown only while their Animator's "On" bool is true.
		Transform mp = (main.MainPanel = Build.Menu("MainPanel", canvas, false)).transform;
		Transform cp = (main.campaignPanel = Build.Menu("CampaignPanel", canvas, false)).transform;
		Transform chp = (main.challangesPanel = Build.Menu("ChallengesPanel", canvas, false)).transform;
		Transform stp = (main.storePanel = Build.Menu("StorePanel", canvas, false)).transform;
		Transform sp = (main.settingsPanel = Build.Menu("SettingsPanel", canvas, false)).transform;
		main.loadingPanel = Build.Menu("LoadingPanel", canvas, false);

		// Main panel
		Build.Button("Campaign", mp, main, "CampaignPanel");
		Build.Button("Challenges", mp, main, "ChallengesPanel");
		Build.Button("Store", mp, main, "StorePanel");
		Build.Button("Settings", mp, main, "SettingsPanel");
		Build.Button("BuyCoins", mp, main, "BuyCoins");
		Build.Button("Exit", mp, main, "ExitPanel");
		Build.Button("Credits", mp, main, "Credits");
		Build.Button("MoreApps", mp, main, "MoreApps");
		Build.Button("RateUs", mp, main, "RateUs");
		main.noAdsButton = Build.Button("NoAds", mp, main, "BuyNoAds").gameObject;
		// Restore is a plain UI object with no Wire, so no command presses it.
		main.Restore_Button = Build.Ui("Restore", mp);
		// One money value appears on three panels, and Session reports each of the three Text
		// objects.
		main.myMoneyTexts = new[] { Build.Text("Money", mp), Build.Text("Money", cp), Build.Text("Money", stp) };
		main.mycoinsTexts = new[] { Build.Text("Coins", mp), Build.Text("Coins", stp) };
		// The energy bars are Filled images, so Session prints their fill on the main and campaign
		// panels.
		main.energyBars = new[] { Build.Bar("EnergyBar", mp), Build.Bar("EnergyBar", cp) };
		main.soundText = Build.Text("Label", Build.Button("Sound", sp, main, "ToggleSound").transform);
		main.shadowsText = Build.Text("Label", Build.Button("Shadows", sp, main, "ToggleShadows").transform);
		Build.Button("Back", sp, main, "Back");
		// The buy-coins and exit panels are plain UI objects left active when built. The
		// notification panels below, by contrast, are deactivated.
		main.buyCoinsPanel = Build.Ui("BuyCoinsPanel", canvas);
		Build.Button("Close", main.buyCoinsPanel.transform, main, "DisableCoinsPanel");
		main.exitPanel = Build.Ui("ExitPanel", canvas);
		Build.Button("Yes", main.exitPanel.transform, main, "Exit");
		Build.Button("No", main.exitPanel.transform, main, "DontExit");
		// Chained assignments give MainMenuScript and StorePanelScript the same prices. For
		// example, the special sniper costs 5000 in both.
		main.specialSniperPrice = store.specialPrice = 5000;
		main.shotgunPrice = store.shotgunPrice = 3000;
		main.magazinex3Price = store.magazine3Price = 1500;
		main.magazinex5Price = store.magazine5Price = 3000;
		main.zoomx2Price = store.zoom2Price = 2000;
		main.zoomx3Price = store.zoom3Price = 4000;
		main.thermalPrice = store.thermalPrice = 2500;

		// Campaign panel
		Build.Button("Back", cp, main, "Back");
		// Both buttons call ChangeGun with a fixed argument. Press accepts only "1" or "-1" as the
		// typed argument and converts it to the parameter's type.
		Build.Button("NextGun", cp, campaign, "ChangeGun", "1");
		Build.Button("PreviousGun", cp, campaign, "ChangeGun", "-1");
		campaign.zoomButton = Build.Button("Zoom", cp, campaign, "ChangeZoom").gameObject;
		campaign.zoomText = Build.Text("Label", campaign.zoomButton.transform);
		campaign.magazineText = Build.Text("Label", Build.Button("Magazine", cp, campaign, "ChangeMagazine").transform);
		campaign.thermalButton = Build.Button("Thermal", cp, campaign, "ChangeThermal").gameObject;
		campaign.thermalText = Build.Text("Label", campaign.thermalButton.transform);
		campaign.gotoHuntButton = Build.Button("Hunt", cp, campaign, "StartHunt");
		// Four gun displays, in the same order as the hunt scene's gun array.
		campaign.guns = new[] { Build.Ui("HuntingRifle", cp), Build.Ui("HuntingRifleZoom", cp), Build.Ui("SpecialSniper", cp), Build.Ui("Shotgun", cp) };
		campaign.energyNote = Build.Text("EnergyNote", cp, "NOT ENOUGH ENERGY").gameObject;
		Build.Fill(campaign, cp);

		// Challenges panel: two pages of ten in a scroll view
		Build.Button("Back", chp, main, "Back");
		challenges.gotoHuntButton = Build.Button("Hunt", chp, challenges, "StartHunt");
		// The challenge list is 1000 wide. Session derives the page from its first child's x, so x
		// −1000 prints page 1.
		RectTransform view = (RectTransform)Build.Ui("ChallengeList", chp, typeof(ScrollSnapRect)).transform;
		view.sizeDelta = new Vector2(1000, 600);
		challenges.scrollSnapRect = view.GetComponent<ScrollSnapRect>();
		// "Content" must be the view's first child, since Look reads GetChild(0).
		Transform content = Build.Ui("Content", view).transform;
		challenges.challenges = new ChallengesScript.ChallengeStruct[20];
		for (int i = 0; i < 20; i++)
		{
			// Challenge i+1 carries its number as a fixed argument, so
			// "ChallengesScript.ChangeChallenge 3" presses the third button.
			Button b = Build.Button("Challenge" + (i + 1), content, challenges, "ChangeChallenge", (i + 1).ToString());
			challenges.challenges[i].button = b;
			challenges.challenges[i].glowIMG = Build.Ui("Glow", b.transform, typeof(Image)).GetComponent<Image>();
			challenges.challenges[i].lockIMG = Build.Ui("Lock", b.transform, typeof(Image)).GetComponent<Image>();
			// Each button's "COMPLETE" text starts hidden.
			challenges.challenges[i].completeText = Build.Text("Complete", b.transform, "COMPLETE").gameObject;
			challenges.challenges[i].completeText.SetActive(false);
		}
		challenges.energyNote = Build.Text("EnergyNote", chp, "NOT ENOUGH ENERGY").gameObject;
		Build.Fill(challenges, chp);

		// Store panel
		Build.Button("Back", stp, main, "Back");
		// Many buttons share BuyUsingCoins or BuyUsingMoney. The fixed item name tells them apart,
		// and the typed argument picks one.
		store.buyEnergyButton = Build.Button("RefillEnergy", stp, store, "BuyUsingCoins", "RefillEnergy").gameObject;
		store.buyEnergyInfinite = Build.Button("InfiniteEnergy", stp, store, "BuyUsingCoins", "InfiniteEnergy").gameObject;
		Build.Button("Money10K", stp, store, "BuyUsingCoins", "Money10K");
		store.buyAdsButton = Build.Button("NoAds", stp, store, "BuyUsingCoins", "NoAds").gameObject;
		store.buyThermalButton = Build.Button("ThermalVision", stp, store, "BuyUsingMoney", "ThermalVision").gameObject;
		store.buySpecialButton = Build.Button("SpecialSniper", stp, store, "BuyUsingMoney", "SpecialSniper").gameObject;
		store.buyMagazine3Button = Build.Button("Magazinex3", stp, store, "BuyUsingMoney", "Magazinex3").gameObject;
		store.buyMagazine5Button = Build.Button("Magazinex5", stp, store, "BuyUsingMoney", "Magazinex5").gameObject;
		store.buyZoom2Button = Build.Button("Zoomx2", stp, store, "BuyUsingMoney", "Zoomx2").gameObject;
		store.buyZoom3Button = Build.Button("Zoomx3", stp, store, "BuyUsingMoney", "Zoomx3").gameObject;
		store.buyShotgunButton = Build.Button("Shotgun", stp, store, "BuyUsingMoney", "Shotgun").gameObject;
		// The purchase confirmation box holds the cost icon, cost text, Confirm and Close.
		store.buyMessage = Build.Ui("BuyMessage", stp);
		store.costIcon = Build.Ui("CostIcon", store.buyMessage.transform, typeof(Image)).GetComponent<Image>();
		store.costText = Build.Text("Cost", store.buyMessage.transform);
		Build.Button("Confirm", store.buyMessage.transform, store, "ConfirmBuy");
		Build.Button("Close", store.buyMessage.transform, store, "Close");
		store.notEnoughMessage = Build.Ui("NotEnoughMessage", stp);
		store.notEnoughText = Build.Text("Message", store.notEnoughMessage.transform);
		Build.Button("Close", store.notEnoughMessage.transform, store, "Close");
		// Coin prices for the items bought with coins.
		store.energyRefillPrice = 5;
		store.moneyPrice = 10;
		store.infiniteEnergyPrice = 50;
		store.noAdsPrice = 20;
		Build.Fill(store, stp);

		// Timed rewards
		notes.energyNotificationPanel = Build.Ui("EnergyRefilled", canvas);
		// Both notification panels start inactive, each with a Close button wired to its own hide
		// method.
		notes.energyNotificationPanel.SetActive(false);
		Build.Button("Close", notes.energyNotificationPanel.transform, notes, "DisableEnergyNotificationPanel");
		notes.coinsNotificationPanel = Build.Ui("CoinReceived", canvas);
		notes.coinsNotificationPanel.SetActive(false);
		Build.Button("Close", notes.coinsNotificationPanel.transform, notes, "DisableCoinsNotificationPanel");
		// The energy countdown appears on both the main and the campaign panel.
		notes.counter = new[] { Build.Text("EnergyTimer", mp), Build.Text("EnergyTimer", cp) };
		notes.energyTimeInterval = 60f;
		notes.coinsTimeInterval = 1440f;
		// MainMenuScript is filled last, after its fields and prices are set, so only the fields
		// still empty get new objects under the main panel.
		Build.Fill(notes, canvas);
		Build.Fill(main, mp);
	}
}
