/*
 * Drives a store screen where the player buys weapons, ammunition, characters, consumable boosts
 * and currency packs. Four tab methods choose which icon bar is visible and reset that tab's
 * panels to its first entry, while DisplayItem shows one panel from inAppItems. Purchases are
 * keyed on the clicked object's name. Soft-currency buys compare GameCurrency.Instance.Currency
 * with the item price and record ownership or counts through StoreItemBO, WeaponItemBO and
 * Preferences, while currency packs go to native billing. Update keeps the currency label current.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using VoxelBusters.NativePlugins;

public class StoreManager : MonoBehaviour {
	public GameObject gunsIconBar;
	public GameObject shieldIconBar;
	public GameObject bucksIconBar;
	public GameObject upgradsIconBar;

	public GameObject[] guns;
	public GameObject[] shield;
	public GameObject[] bucks;
	public GameObject[] Upgrads;

	public StoreItemBO[] inAppItems;
	public WeaponItemBO[] Bullets;

	public Text TotalCurrency;
	public GameObject purchaseSucessDilog;
	public  GameObject NotEnoughDilog;
	// Use this for initialization

	void Start () {
		// The "00" format pads to at least two digits, so 7 shows as "07" and 125 stays "125".
		TotalCurrency.text = string.Format ("{0:00}", GameCurrency.Instance.Currency);
		Debug.Log("Current value of currency" + GameCurrency.Instance.Currency);

		// The native banner appears only while the stored jetfighter_remove_ads flag is not true.
		if(!PlayerPrefsX.GetBool("jetfighter_remove_ads"))
		{
			ConsoliAds.Instance.ShowAd(ConsoliAdType.NativeBannerAdButton);
		}
	}
	/// <summary>
	/// Indexes 0 to 4 are hidden, so guns needs at least five entries. Every panel is hidden and
	/// then the first one is shown, so the tab always opens on the first gun; the other three bars
	/// are switched off.
	/// </summary>
	public void GunsIcon()
	{
		for (int i = 0; i <= 4; i++) {


			guns[i].SetActive(false);
		}
		guns[0].SetActive(true);

		gunsIconBar.SetActive(true);
		shieldIconBar.SetActive (false);
		bucksIconBar.SetActive (false);

		upgradsIconBar.SetActive (false);


	}
	public void ShieldIcon()
	{
		// Indexes 0 to 2 are touched, so shield needs at least three entries.
		for (int i = 0; i <= 2; i++) {
		
			
			shield[i].SetActive(false);
		}
		shield[0].SetActive(true);
		gunsIconBar.SetActive(false);
		shieldIconBar.SetActive (true);

		upgradsIconBar.SetActive (false);

		bucksIconBar.SetActive (false);


	}
	public void BucksIcon()
	{
		// Indexes 0 to 4 are touched, so bucks needs at least five entries.
		for (int i = 0; i <= 4; i++) {
			
			
			bucks[i].SetActive(false);
		}
		bucks[0].SetActive(true);

		gunsIconBar.SetActive(false);
		shieldIconBar.SetActive (false);
		upgradsIconBar.SetActive (false);
		
		bucksIconBar.SetActive (true);


	}
	public void UpgradsIcon()
	{
		// Indexes 0 to 3 are touched, so Upgrads needs at least four entries.
		for (int i = 0; i <= 3; i++) {
			
			
			Upgrads[i].SetActive(false);
		}
		Upgrads[0].SetActive(true);
		
		gunsIconBar.SetActive(false);
		shieldIconBar.SetActive (false);

		bucksIconBar.SetActive (false);
		
		upgradsIconBar.SetActive (true);
	}
	/// <summary>
	/// Hides every item panel and then shows only panel i, which must be a valid index. For an item
	/// already bought, getitemstate returns false, so the panel's child named Button is hidden and
	/// the item cannot be clicked again.
	/// </summary>
	public void DisplayItem(int i)
	{
		for (int j = 0; j < inAppItems.Length; j++) {
			inAppItems[j].itemImage.gameObject.SetActive(false);
		}
		if(!inAppItems[i].getitemstate()){
			inAppItems[i].itemImage.transform.Find("Button").gameObject.SetActive(false);
		}

	

		inAppItems [i].itemImage.gameObject.SetActive (true);


		//make the item in item image to active
	}
	public void SetBulletsInventry(int i )
	{
	}
	/// <summary>
	/// Expects a direct child named Button. Transform.Find returns null otherwise, and the
	/// SetActive call then throws.
	/// </summary>
	void hideBuyButton(GameObject _gObject)
	{
		_gObject.transform.Find("Button").gameObject.SetActive(false);
	}
	/// <summary>
	/// The clicked object's name picks a slot from Bullets 0 to 4; any other name does nothing.
	/// </summary>
	public void onBulletClick (GameObject item)
	{
		switch (item.name) {
				case "Pistol1Bullets":		
						if (GameCurrency.Instance.Currency >= Bullets [0].itemPrice) {
								// The cast applies to itemPrice alone, so this is integer
								// division. For example, price 100 with perUnitPrice 10 adds 10
								// rounds, and price 95 adds 9. A perUnitPrice of 0 throws
								// DivideByZeroException.
								Bullets [0].setBullets (Bullets [0].getBullets () + (int)Bullets [0].itemPrice / Bullets [0].perUnitPrice);
								GameCurrency.Instance.Currency = -(int)Bullets [0].itemPrice;
								// A free pack adds 0 rounds and shows no success dialog.
								if (Bullets [0].itemPrice > 0)
										StartCoroutine (showPurchaseSuccessDialog ());
						} else {
								showNotEnoughCoinsDialog ();
						}
						break;
				case "Pistol2Bullets":
						if (GameCurrency.Instance.Currency >= Bullets [1].itemPrice) {
								Bullets [1].setBullets (Bullets [1].getBullets () + (int)Bullets [1].itemPrice / Bullets [1].perUnitPrice);
								GameCurrency.Instance.Currency = -(int)Bullets [1].itemPrice;
								if (Bullets [1].itemPrice > 0)
										StartCoroutine (showPurchaseSuccessDialog ());
						} else {
								showNotEnoughCoinsDialog ();
						}
						break;
				case "Pistol3Bullets":
						if (GameCurrency.Instance.Currency >= Bullets [2].itemPrice) {
								Bullets [2].setBullets (Bullets [2].getBullets () + (int)Bullets [2].itemPrice / Bullets [2].perUnitPrice);
								GameCurrency.Instance.Currency = -(int)Bullets [2].itemPrice;
								if (Bullets [2].itemPrice > 0)
										StartCoroutine (showPurchaseSuccessDialog ());
						} else {
								showNotEnoughCoinsDialog ();
						}
				
						break;
				case "Pistol4Bullets":
						if (GameCurrency.Instance.Currency >= Bullets [3].itemPrice) {
								Bullets [3].setBullets (Bullets [3].getBullets () + (int)Bullets [3].itemPrice / Bullets [3].perUnitPrice);
								GameCurrency.Instance.Currency = -(int)Bullets [3].itemPrice;
								if (Bullets [3].itemPrice > 0)
										StartCoroutine (showPurchaseSuccessDialog ());
						} else {
								showNotEnoughCoinsDialog ();
						}
				
						break;
				case "Pistol5Bullets":
						if (GameCurrency.Instance.Currency >= Bullets [4].itemPrice) {
								Bullets [4].setBullets (Bullets [4].getBullets () + (int)Bullets [4].itemPrice / Bullets [4].perUnitPrice);
								GameCurrency.Instance.Currency = -(int)Bullets [4].itemPrice;
								if (Bullets [4].itemPrice > 0)
										StartCoroutine (showPurchaseSuccessDialog ());
						} else {
								showNotEnoughCoinsDialog ();
						}
				
						break;
		}
	}
	/// <summary>
	/// The clicked object's name picks an inAppItems slot. getitemstate must be true (still for
	/// sale), so clicks on an already bought one-time item do nothing and show no dialog.
	/// setitemstate(false) records the purchase in PlayerPrefsX.
	/// </summary>
	public void onItemClick(GameObject item){
		          
		bool purchased=false;
		switch(item.name){
		     
		case "AutoMag II":
				
				if (inAppItems[0].getitemstate()) {
					if(GameCurrency.Instance.Currency >= inAppItems[0].itemPrice)
					{
						
						inAppItems[0].setitemstate(false);
						GameCurrency.Instance.Currency =	-(int)inAppItems[0].itemPrice;
						hideBuyButton(item);
						StartCoroutine(showPurchaseSuccessDialog());
						purchased=true;	

					}
					else
						showNotEnoughCoinsDialog();
				}
								break;
		case "AutoMag III":
				
				if (inAppItems[1].getitemstate()) {
					if(GameCurrency.Instance.Currency >= inAppItems[1].itemPrice)
					{
						
						inAppItems[1].setitemstate(false);
						// Some weapon purchases also credit starting rounds to the matching
						// Bullets slot: 30 here, 40 for StG 44 and Bren Light, and 50 for
						// Remington 870. AutoMag II adds none.
						Bullets[1].setBullets(Bullets[1].getBullets()+30);
						GameCurrency.Instance.Currency =-(int)inAppItems[1].itemPrice;
						hideBuyButton(item);
						StartCoroutine(showPurchaseSuccessDialog());

						
						purchased=true;	
						
					}
					else
						showNotEnoughCoinsDialog();
				}
				break;
			case "StG 44":
				if (inAppItems[2].getitemstate()) {
					if(GameCurrency.Instance.Currency >= inAppItems[2].itemPrice)
					{		

						inAppItems[2].setitemstate(false);
						Bullets[2].setBullets(Bullets[2].getBullets()+40);
						GameCurrency.Instance.Currency =	-(int)inAppItems[2].itemPrice;
						hideBuyButton(item);
						StartCoroutine(showPurchaseSuccessDialog());


						purchased=true;	
					}
					else
						showNotEnoughCoinsDialog();
				}
				break;	
			case "Bren Light":
				
				if (inAppItems[3].getitemstate()) {
					if(GameCurrency.Instance.Currency >= inAppItems[3].itemPrice)
					{
						
						inAppItems[3].setitemstate(false);
						Bullets[3].setBullets(Bullets[3].getBullets()+40);
						GameCurrency.Instance.Currency =	-(int)inAppItems[3].itemPrice;
						hideBuyButton(item);
						StartCoroutine(showPurchaseSuccessDialog());


						purchased=true;	
						
					}
					else
						showNotEnoughCoinsDialog();
				}
				
				break;
			case "Remington 870":
				
				if (inAppItems[4].getitemstate()) {
					if(GameCurrency.Instance.Currency >= inAppItems[4].itemPrice)
					{

						inAppItems[4].setitemstate(false);
						Bullets[4].setBullets(Bullets[4].getBullets()+50);
						GameCurrency.Instance.Currency =	-(int)inAppItems[4].itemPrice;
						hideBuyButton(item);
						StartCoroutine(showPurchaseSuccessDialog());


						purchased=true;	
					}
					else
						showNotEnoughCoinsDialog();
				}
				
				break;
		case"Trevor":
				if (inAppItems[5].getitemstate()) {

					if(GameCurrency.Instance.Currency >= inAppItems[5].itemPrice)
					{
						inAppItems[5].setitemstate(false);
						GameCurrency.Instance.Currency =	-(int)inAppItems[5].itemPrice;
						hideBuyButton(item);
						// Buying a character also selects it: Trevor sets CurrentPlayer to 1,
						// StreetFigter to 2 and Boss to 3.
						Preferences.Instance.CurrentPlayer = 1;
						StartCoroutine(showPurchaseSuccessDialog());
						purchased=true;	

					}
					else
						showNotEnoughCoinsDialog();
				}
				
				
		break;
		case "StreetFigter":
				if (inAppItems[6].getitemstate()) {
					if(GameCurrency.Instance.Currency >= inAppItems[6].itemPrice)
					{
						inAppItems[6].setitemstate(false);
						GameCurrency.Instance.Currency =	-(int)inAppItems[6].itemPrice;
						hideBuyButton(item);
						Preferences.Instance.CurrentPlayer = 2;
						StartCoroutine(showPurchaseSuccessDialog());
						
						purchased=true;	
					}
					else
						showNotEnoughCoinsDialog();
				}
		break;
		case "Boss":
				if (inAppItems[7].getitemstate()) {
					if(GameCurrency.Instance.Currency >= inAppItems[7].itemPrice)
					{
						inAppItems[7].setitemstate(false);
						GameCurrency.Instance.Currency =	-(int)inAppItems[7].itemPrice;
						hideBuyButton(item);
						Preferences.Instance.CurrentPlayer = 3;
						StartCoroutine(showPurchaseSuccessDialog());

						purchased=true;	
					}
					else
						showNotEnoughCoinsDialog();
				}
				
	break;	
		case "BuksPack1":
				// Currency packs go straight to native billing with product indexes 1 to 5, with
				// no currency check or dialog. NPSettings.Billing.Products therefore needs at
				// least six entries, and nothing is credited in this method.
				NPBinding.Billing.BuyProduct(NPSettings.Billing.Products[1]);
			break;
		case "BuksPack2":
			NPBinding.Billing.BuyProduct(NPSettings.Billing.Products[2]);
			break;
		case "BuksPack3":
			NPBinding.Billing.BuyProduct(NPSettings.Billing.Products[3]);
			break;
		case "BuksPack4":
			NPBinding.Billing.BuyProduct(NPSettings.Billing.Products[4]);
			break;
		case "BuksPack5":
			NPBinding.Billing.BuyProduct(NPSettings.Billing.Products[5]);
			break;
		case "Drink":
			// Consumables never call setitemstate, so they stay for sale and each buy adds one to
			// a Preferences counter. They use slots 13 to 16, so inAppItems needs at least
			// seventeen entries.
			if (inAppItems[13].getitemstate()) {
				if(GameCurrency.Instance.Currency >= inAppItems[13].itemPrice)
				{
					Preferences.Instance.RevivePotion++;
					GameCurrency.Instance.Currency =	-(int)inAppItems[13].itemPrice;
					StartCoroutine(showPurchaseSuccessDialog());

					purchased=true;	
				}
				else
					showNotEnoughCoinsDialog();
			}
		break;
		case "AutoRelode":
			
			
			if (inAppItems[14].getitemstate()) {
				if(GameCurrency.Instance.Currency >= inAppItems[14].itemPrice)
				{
					Preferences.Instance.AutoReload++;
					GameCurrency.Instance.Currency =	-(int)inAppItems[14].itemPrice;
					StartCoroutine(showPurchaseSuccessDialog());

					purchased=true;	
				}
				else
					showNotEnoughCoinsDialog();
			}
			
		break;
		case "AutoAim":
				
			if (inAppItems[15].getitemstate()) {
				if (GameCurrency.Instance.Currency >= inAppItems[15].itemPrice) {
					Preferences.Instance.AutoAim++;
					GameCurrency.Instance.Currency = -(int)inAppItems [15].itemPrice;
					StartCoroutine (showPurchaseSuccessDialog ());

					purchased = true;	
				} else
					showNotEnoughCoinsDialog ();
			}
				
				break;
			case "AutoHeadShoot":
				if (inAppItems[16].getitemstate()) {
					if (GameCurrency.Instance.Currency >= inAppItems[16].itemPrice) {
		            Preferences.Instance.AutoHeadShoot++;
						GameCurrency.Instance.Currency = -(int)inAppItems [16].itemPrice;
						StartCoroutine (showPurchaseSuccessDialog ());
					} else
						showNotEnoughCoinsDialog ();
				}
				
				break;
		}
		
}
	/// <summary>
	/// The dialog stays open until HideNotEnoughCoinsDialog is called.
	/// </summary>
	public void showNotEnoughCoinsDialog()
	{
		NotEnoughDilog.SetActive(true);
	}
	
	/// <summary>
	/// Shows the dialog for one second. If two purchases land within a second, the earlier
	/// coroutine hides the dialog that the later one showed again.
	/// </summary>
	private IEnumerator showPurchaseSuccessDialog()
	{
		purchaseSucessDilog.SetActive(true);
		yield     return new WaitForSeconds(1);
		purchaseSucessDilog.SetActive(false);
	}

	public void HideNotEnoughCoinsDialog()
	{
		NotEnoughDilog.SetActive(false);
	}

	/// <summary>
	/// Returns to the scene at build index 1, the same scene the splash screen loads.
	/// </summary>
	public void Back()
	{
		Application.LoadLevel (1);
	}
	/// <summary>
	/// Writes the same CurrentPlayer field that the character purchases set.
	/// </summary>
	public void setplayer(int no)
		{
		Preferences.Instance.CurrentPlayer = no;
			
		}
		
/// <summary>
/// Rewriting the label every frame shows any change to Currency without a separate refresh call.
/// </summary>
void Update()
{
	TotalCurrency.text = string.Format ("{0:00}", GameCurrency.Instance.Currency);

}
	}
