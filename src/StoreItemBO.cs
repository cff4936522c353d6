/*
 * Serializable store-item record whose bought state persists in PlayerPrefsX under preferenceKey.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class StoreItemBO{
	public Image itemImage;
	public Image icon;
	public string itemName;
	//price of item
	public float itemPrice;
	public ItemType itemType;
	public string preferenceKey;

	public bool consumable;

	bool _isitemlocked;

	public enum ItemType { 
		Gun,
		Armour,
		Bucks,
		SpourtUpgrade
	}
	public void setitemstate(bool state){
		PlayerPrefsX.SetBool(preferenceKey,state);
	}
	/// <summary>
	/// Returns true, meaning still for sale, until setitemstate stores false.
	/// </summary>
	public bool getitemstate(){
		return PlayerPrefsX.GetBool(preferenceKey,true);
	}
}
