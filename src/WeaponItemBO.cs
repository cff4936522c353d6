using UnityEngine;
using UnityEngine.UI;
using System;

[Serializable]
public class WeaponItemBO : StoreItemBO{
	int bullets;
	public Opsive.ThirdPersonController.ItemPickup Weapon;
	
	public int MaxLimit;	
	public int MaxPackLimit;
	//OnePackAmmo
	public int perUnitPrice;

	public Text PriceText;
	public Text MaxLimitText;
	public Text PurchaseLimitText;

	//used to interact with player pref to store number of bullets
	public void setBullets(int bullets){
		// Saved under preferenceKey + "Bullets", which does not clash with the bought flag stored
		// under preferenceKey.
		PlayerPrefs.SetInt(preferenceKey+"Bullets",bullets);
	}
	public int getBullets(){
		// A weapon with no saved count starts at 0 rounds.
		return PlayerPrefs.GetInt(preferenceKey+"Bullets",0);
	}
}
