/*
 * Shows a loadout set in the inspector (gun, magazine, zoom, thermal), prices each part not yet
 * unlocked from PlayerPrefs, and lets the player pay for and equip it. Start calls SetValues to
 * fill the labels and add up totalAmount, then compares that sum with the stored money to show
 * either the equip button or the not-enough-money notice. It also opens the selection panel when
 * the stored loadout falls short of this one. Equip charges the totalAmount worked out in Start,
 * stores the loadout and raises the unlock levels.
 */
using UnityEngine;
using UnityEngine.UI;

public class GunSelection : MonoBehaviour {

	AudioSource				myAudio;
	public GameObject		gunSelectionPanel, notEnoughMoney, equipButton;
	public Text				myMoneyText, gunText, gunPriceText, magazineText, magazinePriceText, zoomText, zoomPriceText, thermalVisionText, thermalPriceText, totalBillText;
	public AudioClip 		click;

	/// <summary>
	/// As SetValues reads them: gun 0, 1, 2 are hunting rifle, special sniper, shotgun; magazine 0,
	/// 1, 2 are x1, x3, x5; zoom 0, 1, 2 are x1, x2, x3.
	/// </summary>
	public int			gun, magazine, zoom;
	public bool			thermal;

	int					totalAmount;
	// Use this for initialization
	void Start () {
		myAudio = GetComponent<AudioSource>();

		// SetValues only adds to this sum, so it must start at zero first.
		totalAmount = 0;

		myMoneyText.text = PlayerPrefs.GetInt("MyMoney").ToString();

		SetValues();

		// The total bill text is set only when the player can afford the loadout.
		if(totalAmount > PlayerPrefs.GetInt("MyMoney"))
		{
			notEnoughMoney.SetActive(true);
			equipButton.SetActive(false);
		}
		else
		{
			notEnoughMoney.SetActive(false);
			equipButton.SetActive(true);

			totalBillText.text = totalAmount.ToString();
		}

		// For the shotgun, the zoom and thermal rows are hidden, and SetValues never charges for
		// them.
		if(gun == 2)
		{
			if(PlayerPrefs.GetInt("Gun") != gun || PlayerPrefs.GetInt("Magazine") < magazine)
			{
				gunSelectionPanel.SetActive(true);
			}

			zoomText.gameObject.SetActive(false);
			thermalVisionText.gameObject.SetActive(false);
		}
		else
		{
			if(gun == 0 && zoom == 0)
				{
					zoomText.gameObject.SetActive(false);
					thermalVisionText.gameObject.SetActive(false);
				}

				if(gun == 1)
				{
					if(PlayerPrefs.GetInt("Gun") == 0 || PlayerPrefs.GetInt("Gun") == 2)
					{
						gunSelectionPanel.SetActive(true);
					}
				}
			
			// Example: stored Magazine 0 with magazine 1 required opens the panel.
			if(PlayerPrefs.GetInt("Magazine") < magazine || PlayerPrefs.GetInt("Zoom") < zoom)
			{
				gunSelectionPanel.SetActive(true);
			}

			if(PlayerPrefs.GetInt("Thermal") == 0 && thermal)
			{
				gunSelectionPanel.SetActive(true);
			}
		}
	}

	void SetValues()
	{
		if(gun == 0)
		{
			gunText.text = "Hunting Rifle";
			gunPriceText.transform.parent.gameObject.SetActive(false);
		}
		else if(gun == 1)
		{
			gunText.text = "Special Sniper";
			// Unlock levels are ordered: GunsUnlocked of 1 or more means the special sniper is
			// owned, so its price row is hidden and nothing is charged.
			if(PlayerPrefs.GetInt("GunsUnlocked") >= 1)
			{
				gunPriceText.transform.parent.gameObject.SetActive(false);
			}
			else
			{
				gunPriceText.text = PlayerPrefs.GetInt("SpecialSniperPrice").ToString();
				totalAmount += PlayerPrefs.GetInt("SpecialSniperPrice");
			}
		}
		else
		{
			gunText.text = "Shotgun";
			if(PlayerPrefs.GetInt("GunsUnlocked") >= 2)
			{
				gunPriceText.transform.parent.gameObject.SetActive(false);
			}
			else
			{
				gunPriceText.text = PlayerPrefs.GetInt("ShotgunPrice").ToString();
				totalAmount += PlayerPrefs.GetInt("ShotgunPrice");
			}
		}

		if(magazine == 0)
		{
			magazineText.text = "Magazine x1";
			magazinePriceText.transform.parent.gameObject.SetActive(false);
		}
		else if(magazine == 1)
		{
			magazineText.text = "Magazine x3";
			if(PlayerPrefs.GetInt("MagazineUnlocked") >= 1)
			{
				magazinePriceText.transform.parent.gameObject.SetActive(false);
			}
			else
			{
				magazinePriceText.text = PlayerPrefs.GetInt("Magazinex3Price").ToString();
				totalAmount += PlayerPrefs.GetInt("Magazinex3Price");
			}
		}
		else
		{
			magazineText.text = "Magazine x5";
			if(PlayerPrefs.GetInt("MagazineUnlocked") >= 2)
			{
				magazinePriceText.transform.parent.gameObject.SetActive(false);
			}
			else
			{
				magazinePriceText.text = PlayerPrefs.GetInt("Magazinex5Price").ToString();
				totalAmount += PlayerPrefs.GetInt("Magazinex5Price");
			}
		}

		if(zoom == 0)
		{
			zoomText.text = "Zoom x1";
			zoomPriceText.transform.parent.gameObject.SetActive(false);
		}
		else if(zoom == 1)
		{
			zoomText.text = "Zoom x2";
			if(PlayerPrefs.GetInt("ZoomUnlocked") >= 1)
			{
				zoomPriceText.transform.parent.gameObject.SetActive(false);
			}
			else
			{
				zoomPriceText.text = PlayerPrefs.GetInt("Zoomx2Price").ToString();
				// The price label is still filled for the shotgun, but the amount is left out of
				// the total.
				if(gun != 2)
				{
					totalAmount += PlayerPrefs.GetInt("Zoomx2Price");
				}
			}
		}
		else
		{
			zoomText.text = "Zoom x3";
			if(PlayerPrefs.GetInt("ZoomUnlocked") >= 2)
			{
				zoomPriceText.transform.parent.gameObject.SetActive(false);
			}
			else
			{
				zoomPriceText.text = PlayerPrefs.GetInt("Zoomx3Price").ToString();
				if(gun != 2)
				{
					totalAmount += PlayerPrefs.GetInt("Zoomx3Price");
				}
			}
		}

		if(thermal)
		{
			thermalVisionText.text = "Thermal Vision";
			if(PlayerPrefs.GetInt("UnlockedThermalVision") == 1)
			{
				thermalPriceText.transform.parent.gameObject.SetActive(false);
			}
			else
			{
				thermalPriceText.text = PlayerPrefs.GetInt("ThermalPrice").ToString();
				if(gun != 2)
				{
					// Thermal is charged only when the gun is not the shotgun and the loadout is
					// not hunting rifle with zoom x1. Example: gun 0, zoom 0, thermal locked shows
					// the price but adds nothing, and Start hides that row.
					if(gun != 0 || zoom != 0)
					{
						totalAmount += PlayerPrefs.GetInt("ThermalPrice");
					}
				}
			}
		}
		else
		{
			thermalPriceText.transform.parent.gameObject.SetActive(false);
		}
	}

	public void Equip()
	{
		myAudio.PlayOneShot(click);

		// Equip charges the totalAmount from Start; hiding the equip button next stops a second
		// press from charging again.
		PlayerPrefs.SetInt("MyMoney", PlayerPrefs.GetInt("MyMoney") - totalAmount);
		myMoneyText.text = PlayerPrefs.GetInt("MyMoney").ToString();

		equipButton.SetActive(false);
		gunPriceText.transform.parent.gameObject.SetActive(false);
		magazinePriceText.transform.parent.gameObject.SetActive(false);
		zoomPriceText.transform.parent.gameObject.SetActive(false);
		thermalPriceText.transform.parent.gameObject.SetActive(false);
		totalBillText.text = "0";

		PlayerPrefs.SetInt("Gun", gun);
		PlayerPrefs.SetInt("Magazine", magazine);
		PlayerPrefs.SetInt("Zoom", zoom);
		
		if(thermal)
		{
			PlayerPrefs.SetInt("Thermal", 1);
		}
		else
		{
			PlayerPrefs.SetInt("Thermal", 0);
		}

		// Unlock levels only rise: with GunsUnlocked at 2, equipping gun 1 leaves it at 2.
		if(PlayerPrefs.GetInt("GunsUnlocked") < gun)
		{
			PlayerPrefs.SetInt("GunsUnlocked", gun);
		}
		if(PlayerPrefs.GetInt("MagazineUnlocked") < magazine)
		{
			PlayerPrefs.SetInt("MagazineUnlocked", magazine);
		}
		if(PlayerPrefs.GetInt("ZoomUnlocked") < zoom)
		{
			PlayerPrefs.SetInt("ZoomUnlocked", zoom);
		}
		if(thermal && PlayerPrefs.GetInt("UnlockedThermalVision") == 0)
		{
			PlayerPrefs.SetInt("UnlockedThermalVision", 1);
		}	
	}
}
