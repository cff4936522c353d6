// Stand-ins for the third-party assets that the scripts use: the character controller (Opsive), the
// ad network's SDK (ConsoliAds), the store billing plug-in (VoxelBusters), the minimap item and the
// PlayerPrefsX utility. Ads and billing only say what they would do; a purchase is never paid.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Opsive.ThirdPersonController {
	public class Health : MonoBehaviour {
		public float CurrentHealth = 100;
	}

	public class CharacterHealth : Health {
		public void Heal (float amount) {
			CurrentHealth = Math.Min (100, CurrentHealth + amount);
		}
	}

	public class Inventory : MonoBehaviour {
		public List<ItemPickup> Items = new List<ItemPickup> ();
	}

	public class ItemPickup : MonoBehaviour {
		public void PickUpItems (Inventory inventory) {
			inventory.Items.Add (this);
		}
	}

	public class CharacterRespawner : MonoBehaviour {
		public void Spawn () {
			GetComponent<Health> ().CurrentHealth = 100;
		}
	}

	public class CharacterIK : MonoBehaviour {
	}
}

public enum ConsoliAdType { NativeBannerAdButton }

public class ConsoliAds {
	public static ConsoliAds Instance = new ConsoliAds ();
	public static event Action onRewardedVideoAdCompletedEvent;

	public void ShowAd (int sceneIndex) {
		Debug.Log ("ConsoliAds: ad for scene index " + sceneIndex);
	}

	public void ShowAd (ConsoliAdType type) {
		Debug.Log ("ConsoliAds: " + type);
	}

	public void HideBanner () {
		Debug.Log ("ConsoliAds: banner hidden");
	}

	/// <summary>
	/// Called by the host or a test when the viewer has watched a rewarded video to its end.
	/// </summary>
	public void RewardedVideoCompleted () {
		if (onRewardedVideoAdCompletedEvent != null)
			onRewardedVideoAdCompletedEvent ();
	}
}

namespace VoxelBusters.NativePlugins {
	public class BillingProduct {
		public string Name;
	}

	public class BillingSettings {
		public BillingProduct[] Products;
	}

	public static class NPSettings {
		public static BillingSettings Billing = new BillingSettings ();
	}

	public class Billing {
		public void BuyProduct (BillingProduct product) {
			Debug.Log ("Billing: " + product.Name + " not purchased, the store answers unpaid");
		}
	}

	public static class NPBinding {
		public static Billing Billing = new Billing ();
	}
}

public class bl_MiniMapItem : MonoBehaviour {
	public bool hidden;

	public void HideItem () {
		hidden = true;
	}
}

public static class PlayerPrefsX {
	public static void SetBool (string key, bool value) {
		PlayerPrefs.SetInt (key, value ? 1 : 0);
	}

	public static bool GetBool (string key) {
		return GetBool (key, false);
	}

	public static bool GetBool (string key, bool defaultValue) {
		return PlayerPrefs.HasKey (key) ? PlayerPrefs.GetInt (key) == 1 : defaultValue;
	}
}

// The scripts only name these two namespaces; an internal type makes each exist.
namespace UnityEngine.Advertisements {
	class Named {
	}
}

namespace DG.Tweening {
	class Named {
	}
}
