/*
 * Runs a store panel that sells upgrades for in-game money and consumables for gold coins, keeping
 * all balances and unlock levels in PlayerPrefs. A purchase takes two calls. First, BuyUsingMoney
 * or BuyUsingCoins stores the item name in itemToBuy and compares the balance with the price, then
 * opens either a confirmation showing the cost or a not-enough message. ConfirmBuy then deducts
 * the price and writes the unlock. Afterwards it refreshes this panel and the main menu,
 * challenges and campaign panels found on the same GameObject. UpdateValues hides buttons for
 * items already owned and toggles the low-energy glow.
 */
using UnityEngine;
using UnityEngine.UI;

public class StorePanelScript : MonoBehaviour {

	private AudioSource myAudio;

	// Reference to other scripts
	private MainMenuScript mainMenuScript;
	/// <summary>
	/// Like the main menu script, these are fetched from this same GameObject in Awake, and
	/// ConfirmBuy calls UpdateValues on each of them.
	/// </summary>
	private CampaignPanelScript campaignScript;
	private ChallengesScript challengeScript;

	/// <summary>
	/// Buttons that UpdateValues hides once the matching PlayerPrefs flag or level shows the item
	/// is owned.
	/// </summary>
	public GameObject buyEnergyButton;
	public GameObject buyEnergyInfinite;
	public GameObject buyThermalButton;
	public GameObject buySpecialButton;
	public GameObject buyMagazine3Button;
	public GameObject buyMagazine5Button;
	public GameObject buyZoom2Button;
	public GameObject buyZoom3Button;
	public GameObject buyShotgunButton;
	public GameObject buyAdsButton;
	/// <summary>
	/// Confirmation popup shown when the balance covers the price; ConfirmBuy and Close hide it.
	/// </summary>
	public GameObject buyMessage;
	/// <summary>
	/// Shown instead of buyMessage when the balance is too low; notEnoughText names the currency
	/// that is short.
	/// </summary>
	public GameObject notEnoughMessage;
	/// <summary>
	/// Turned on by UpdateValues while the stored Energy is zero or below, and off otherwise.
	/// </summary>
	public GameObject noEnergyGlow1;
	public GameObject noEnergyGlow2;
	/// <summary>
	/// Swapped into costIcon so the confirmation shows which currency will be spent.
	/// </summary>
	public Sprite coinIcon;
	public Sprite moneyIcon;
	public Image costIcon;
	public Text costText;
	public Text notEnoughText;

	/// <summary>
	/// Prices set in the Inspector: energyRefillPrice, moneyPrice, infiniteEnergyPrice and
	/// noAdsPrice are charged in gold coins, and the rest in money.
	/// </summary>
	public int energyRefillPrice;
	public int moneyPrice;
	public int infiniteEnergyPrice;
	public int thermalPrice;
	public int specialPrice;
	public int magazine3Price;
	public int magazine5Price;
	public int zoom2Price;
	public int zoom3Price;
	public int shotgunPrice;
	public int noAdsPrice;

	/// <summary>
	/// click1 plays when a buy button opens a popup; click2 plays on confirm or close.
	/// </summary>
	public AudioClip click1;
	public AudioClip click2;

	/// <summary>
	/// Written by the BuyUsing methods and read by ConfirmBuy; it keeps its last value after a
	/// confirm or close.
	/// </summary>
	private string itemToBuy;

	/// <summary>
	/// Both popups start hidden before the buttons are brought in line with the saved state.
	/// </summary>
	void Start () {
		buyMessage.SetActive(false);
		notEnoughMessage.SetActive(false);
		UpdateValues();
	}

	/// <summary>
	/// Awake runs before Start and before any button can call ConfirmBuy, so these references are
	/// set before they are used.
	/// </summary>
	void Awake(){
		mainMenuScript = GetComponent<MainMenuScript>();
		campaignScript = GetComponent<CampaignPanelScript>();
		challengeScript = GetComponent<ChallengesScript>();
		myAudio = GetComponent<AudioSource>();
	}

	/// <summary>
	/// Every check here can only deactivate a button and none reactivates one, so once a button has
	/// been hidden it stays hidden for the life of the panel.
	/// </summary>
	public void UpdateValues(){
					
		if(PlayerPrefs.GetInt("InfiniteEnergy") == 1){								// Player prefs index for FREE energy (boolean 1 means call to remove energy button on menu)
			buyEnergyInfinite.SetActive(false);
			buyEnergyButton.SetActive(false);
		}
		
		if(PlayerPrefs.GetInt("UnlockedThermalVision") == 1){						// Turn off button for unlocking thermal vision
			buyThermalButton.SetActive(false);
		}
		
		// Guns, magazines and zoom use tiered levels: level 1 hides the first button and level 2
		// hides both, so GunsUnlocked 2 after buying the shotgun also hides the special sniper
		// button.
		if(PlayerPrefs.GetInt("GunsUnlocked") >= 1 ){								// Turn off button for special sniper
			buySpecialButton.SetActive(false);
		}
		
		if(PlayerPrefs.GetInt("GunsUnlocked") >= 2 ){								// Turn off button for shotgun
			buyShotgunButton.SetActive(false);
		}
		
		if(PlayerPrefs.GetInt("MagazineUnlocked") >= 1 ){							// Turn off button for magazine 3
			buyMagazine3Button.SetActive(false);
		}
		
		if(PlayerPrefs.GetInt("MagazineUnlocked") >= 2 ){							// Turn off button for magazine 5
			buyMagazine5Button.SetActive(false);
		}
		
		if(PlayerPrefs.GetInt("ZoomUnlocked") >= 1 ){								// Turn off button for zoom 2
			buyZoom2Button.SetActive(false);
		}
		
		if(PlayerPrefs.GetInt("ZoomUnlocked") >= 2 ){								// Turn off button for zoom 3
			buyZoom3Button.SetActive(false);
		}
		
		if(PlayerPrefs.GetInt("NoAds") == 1 ){										// Turn off button for removing ads
			buyAdsButton.SetActive(false);
		}
		
		// A missing Energy key reads as 0, so a fresh profile also turns the glow on.
		if(PlayerPrefs.GetInt("Energy") <= 0){										// Activate glowing on buttons to press energy buy
			noEnergyGlow1.SetActive(true);
			noEnergyGlow2.SetActive(true);
		}else{																		// Desactivate glowing on buttons to press energy buy
			noEnergyGlow1.SetActive(false);
			noEnergyGlow2.SetActive(false);
		}
			
	}

	/// <summary>
	/// Opens the confirmation for a money-priced item without spending anything, since the balance
	/// is only compared with the price here. An unknown item name matches no case, so only the
	/// click sound and icon change, but itemToBuy still takes the new name.
	/// </summary>
	public void BuyUsingMoney(string item){
		myAudio.PlayOneShot(click1);

		// Replace Icon to show the proper type of currency
		costIcon.sprite = moneyIcon;

		// Stored before the check so that ConfirmBuy knows what to apply; each later call
		// overwrites it.
		itemToBuy = item;

		switch(itemToBuy){
			
			// ************************* THERMAL VISION *************************
			case "ThermalVision": 
			// An equal balance passes: with MyMoney 500 and thermalPrice 500, the popup shows a
			// cost of 500.
			if(PlayerPrefs.GetInt("MyMoney")>=thermalPrice){
				costText.text = thermalPrice.ToString();
				buyMessage.SetActive(true);
			}else{
				notEnoughMessage.SetActive(true);
				notEnoughText.text = "YOU DON'T HAVE ENOUGH MONEY";
			}
			break;
		
			// ************************* SPECIAL SNIPER *************************
			case "SpecialSniper": 
			if(PlayerPrefs.GetInt("MyMoney")>=specialPrice){
				costText.text = specialPrice.ToString();
				buyMessage.SetActive(true);
			}else{
				notEnoughMessage.SetActive(true);
				notEnoughText.text = "YOU DON'T HAVE ENOUGH MONEY";
			}
			break;
		
			// ************************* MAGAZINE 3 RIFLE *************************
			case "Magazinex3": 
			if(PlayerPrefs.GetInt("MyMoney")>=magazine3Price){
				costText.text = magazine3Price.ToString();
				buyMessage.SetActive(true);
			}else{
				notEnoughMessage.SetActive(true);
				notEnoughText.text = "YOU DON'T HAVE ENOUGH MONEY";
			}
			break;
		
			// ************************* MAGAZINE 5 RIFLE *************************
			case "Magazinex5": 
			if(PlayerPrefs.GetInt("MyMoney")>=magazine5Price){
				costText.text = magazine5Price.ToString();
				buyMessage.SetActive(true);
			}else{
				notEnoughMessage.SetActive(true);
				notEnoughText.text = "YOU DON'T HAVE ENOUGH MONEY";
			}
			break;
		
			// ************************* ZOOM 2x *************************
			case "Zoomx2": 
			if(PlayerPrefs.GetInt("MyMoney")>=zoom2Price){
				costText.text = zoom2Price.ToString();
				buyMessage.SetActive(true);
			}else{
				notEnoughMessage.SetActive(true);
				notEnoughText.text = "YOU DON'T HAVE ENOUGH MONEY";
			}
			break;
			
			// ************************* ZOOM 3x *************************
			case "Zoomx3": 
			if(PlayerPrefs.GetInt("MyMoney")>=zoom3Price){
				costText.text = zoom3Price.ToString();
				buyMessage.SetActive(true);
			}else{
				notEnoughMessage.SetActive(true);
				notEnoughText.text = "YOU DON'T HAVE ENOUGH MONEY";
			}
			break;
		
			// ************************* SHOTGUN *************************
			case "Shotgun": 
			if(PlayerPrefs.GetInt("MyMoney")>=shotgunPrice){
				costText.text = shotgunPrice.ToString();
				buyMessage.SetActive(true);
			}else{
				notEnoughMessage.SetActive(true);
				notEnoughText.text = "YOU DON'T HAVE ENOUGH MONEY";
			}
			break;
		}
	}

	/// <summary>
	/// Same flow as BuyUsingMoney, but it compares the MyCoins balance and shows the coin icon.
	/// </summary>
	public void BuyUsingCoins(string item){
		myAudio.PlayOneShot(click1);
		
		// Replace Icon to show the proper type of currency
		costIcon.sprite = coinIcon;
		
		itemToBuy = item;
		
		switch(itemToBuy){
			
			// ************************* ENERGY REFILL *************************
			case "RefillEnergy": 
			if(PlayerPrefs.GetInt("MyCoins")>=energyRefillPrice){
				costText.text = energyRefillPrice.ToString();
				buyMessage.SetActive(true);
			}else{
				notEnoughMessage.SetActive(true);
				notEnoughText.text = "YOU DON'T HAVE ENOUGH GOLD COINS";
			}
			break;
		
			// ************************* 10k MONEY *************************
			case "Money10K": 
			if(PlayerPrefs.GetInt("MyCoins")>=moneyPrice){
				costText.text = moneyPrice.ToString();
				buyMessage.SetActive(true);
			}else{
				notEnoughMessage.SetActive(true);
				notEnoughText.text = "YOU DON'T HAVE ENOUGH GOLD COINS";
			}
			break;
			
			// ************************* INFINITE ENERGY *************************
			case "InfiniteEnergy": 
			if(PlayerPrefs.GetInt("MyCoins")>=infiniteEnergyPrice){
				costText.text = infiniteEnergyPrice.ToString();
				buyMessage.SetActive(true);
			}else{
				notEnoughMessage.SetActive(true);
				notEnoughText.text = "YOU DON'T HAVE ENOUGH GOLD COINS";
			}
			break;
		
			// ************************* NO ADS *************************
			case "NoAds": 
			if(PlayerPrefs.GetInt("MyCoins")>=noAdsPrice){
				PlayerPrefs.SetInt("RemoveAds",1);
				costText.text = noAdsPrice.ToString();
				buyMessage.SetActive(true);
			}else{
				notEnoughMessage.SetActive(true);
				notEnoughText.text = "YOU DON'T HAVE ENOUGH GOLD COINS";
			}
			break;
		}
	}
	
	/// <summary>
	/// Applies the purchase named in itemToBuy by subtracting its price from the matching balance
	/// and then writing the new unlock level or amount. The balance was already compared with the
	/// price in the BuyUsing methods, and this method only subtracts.
	/// </summary>
	public void ConfirmBuy(){  // Confirm the purchase of the item
		
		myAudio.PlayOneShot(click2);

		// Hidden first, so the popup closes even when itemToBuy matches no case.
		buyMessage.SetActive(false);

		switch(itemToBuy){
			// ************************* ENERGY REFILL *************************
			case "RefillEnergy": 
				PlayerPrefs.SetInt("MyCoins",PlayerPrefs.GetInt("MyCoins")-energyRefillPrice);
				// Energy is set to 10 rather than added to, so a refill always leaves exactly 10.
				PlayerPrefs.SetInt("Energy",10);
				break;
			// ************************* 10k MONEY *************************
			case "Money10K": 
				PlayerPrefs.SetInt("MyCoins",PlayerPrefs.GetInt("MyCoins")-moneyPrice);
				// Adds 10000 money, so a balance of 2500 becomes 12500.
				PlayerPrefs.SetInt("MyMoney",PlayerPrefs.GetInt("MyMoney")+10000);
				break;
			// ************************* INFINITE ENERGY *************************
			case "InfiniteEnergy": 
				PlayerPrefs.SetInt("MyCoins",PlayerPrefs.GetInt("MyCoins")-infiniteEnergyPrice);
				// Along with the flag, energy is filled to 10 at once.
				PlayerPrefs.SetInt("InfiniteEnergy",1);
				PlayerPrefs.SetInt("Energy",10);
				break;
			// ************************* THERMAL VISION *************************
			case "ThermalVision": 
				PlayerPrefs.SetInt("MyMoney",PlayerPrefs.GetInt("MyMoney")-thermalPrice);
				PlayerPrefs.SetInt("UnlockedThermalVision",1);
				break;
			// ************************* SPECIAL SNIPER *************************
			case "SpecialSniper": 
				PlayerPrefs.SetInt("MyMoney",PlayerPrefs.GetInt("MyMoney")-specialPrice);
				PlayerPrefs.SetInt("GunsUnlocked",1);
				break;
			// ************************* MAGAZINE 3 RIFLE *************************
			case "Magazinex3": 
				PlayerPrefs.SetInt("MyMoney",PlayerPrefs.GetInt("MyMoney")-magazine3Price);
				PlayerPrefs.SetInt("MagazineUnlocked",1);
				break;
			// ************************* MAGAZINE 5 RIFLE *************************
			case "Magazinex5": 
				PlayerPrefs.SetInt("MyMoney",PlayerPrefs.GetInt("MyMoney")-magazine5Price);
				// Writing level 2 directly means UpdateValues also hides the Magazinex3 button,
				// even if Magazinex3 was never bought; zoom and guns behave the same way.
				PlayerPrefs.SetInt("MagazineUnlocked",2);
				break;
			// ************************* ZOOM 2x *************************
			case "Zoomx2": 
				PlayerPrefs.SetInt("MyMoney",PlayerPrefs.GetInt("MyMoney")-zoom2Price);
				PlayerPrefs.SetInt("ZoomUnlocked",1);
				break;
			// ************************* ZOOM 3x *************************
			case "Zoomx3": 
				PlayerPrefs.SetInt("MyMoney",PlayerPrefs.GetInt("MyMoney")-zoom3Price);
				PlayerPrefs.SetInt("ZoomUnlocked",2);
				break;
			// ************************* SHOTGUN *************************
			case "Shotgun": 
				PlayerPrefs.SetInt("MyMoney",PlayerPrefs.GetInt("MyMoney")-shotgunPrice);
				PlayerPrefs.SetInt("GunsUnlocked",2);
				break;
			// ************************* NO ADS *************************
			case "NoAds": 
				PlayerPrefs.SetInt("MyCoins",PlayerPrefs.GetInt("MyCoins")-noAdsPrice);
				PlayerPrefs.SetInt("NoAds",1);
				break;
		}

		// Update panels to update values
		mainMenuScript.UpdateValues();
		// Each panel reads PlayerPrefs again so the new balances show everywhere; this runs even
		// when itemToBuy matched no case.
		challengeScript.UpdateValues();
		campaignScript.UpdateValues();
		UpdateValues();
	}

	/// <summary>
	/// Dismisses either popup without changing itemToBuy or any balance.
	/// </summary>
	public void Close(){
		myAudio.PlayOneShot(click2);
		
		buyMessage.SetActive(false);
		notEnoughMessage.SetActive(false);
	}
}
