/*
 * Drives the store scene, index 4, with a preset currency and checks the balance text, tab
 * switching, purchases of guns, characters, consumables, ammunition and currency packs, and the
 * return to the menu. Buyable treats an item as for sale while its child Button object is active,
 * so an item that was bought hides that button.
 */
using UnityEngine;
using Xunit;

public class StoreTests : Play {
	/// <summary>
	/// Currency is set before loading so the balance label shows it from the first step.
	/// </summary>
	void Open (int money) {
		GameCurrency.Instance.Currency = money;
		Load (4);
		Run ("wait 0.02");
	}

	static string Balance () {
		return (string)Get ("TotalCurrency.text");
	}

	static bool Buyable (string item) {
		return GameObject.Find (item).transform.Find ("Button").gameObject.activeSelf;
	}

	[Fact]
	public void BalanceShowsAndFollowsChanges () {
		Open (7);
		// The balance is padded to two digits, so 7 shows as 07.
		Assert.Equal ("07", Balance ());
		Assert.Contains ("NativeBannerAdButton", output.ToString ());
		// After assigning 5 on top of 7, the label reads 12 one step later.
		GameCurrency.Instance.Currency = 5;
		Run ("wait 0.02");
		Assert.Equal ("12", Balance ());
		// With remove-ads set, reopening the store logs no second native banner.
		PlayerPrefsX.SetBool ("jetfighter_remove_ads", true);
		Open (0);
		Assert.Equal (1, Count ("NativeBannerAdButton"));
	}

	[Fact]
	public void TabsShowTheirBarAndFirstPanelOnly () {
		Open (0);
		string[] tabs = { "Guns", "Shield", "BuksPack", "Upgrads" }, bars = { "gunsIconBar", "shieldIconBar", "bucksIconBar", "upgradsIconBar" };
		string[] calls = { "GunsIcon", "ShieldIcon", "BucksIcon", "UpgradsIcon" };
		// Each tab call shows only its own bar and first panel, never the second panel.
		for (int i = 0; i < 4; i++) {
			Run ("call StoreManager." + calls [i]);
			for (int j = 0; j < 4; j++)
				Assert.Equal (i == j, Shown (bars [j]) && Shown (tabs [j] + "1"));
			Assert.False (Shown (tabs [i] + "2"));
		}
		Run ("call StoreManager.DisplayItem 2");
		Assert.True (Shown ("StG 44") && !Shown ("AutoMag II") && Buyable ("StG 44"));
		// A bought StG 44 reads false under AssaultRifle, so setting Shotgun to false marks it as
		// bought and Remington 870 loses its buy button.
		new StoreItemBO { preferenceKey = "Shotgun" }.setitemstate (false);
		Run ("call StoreManager.DisplayItem 4");
		Assert.False (Buyable ("Remington 870"));
	}

	[Fact]
	public void GunOrCharacterSellsOnceAndOnlyWithTheMoney () {
		Open (7000);
		// StG 44 costs 3000, taking the balance from 7000 to 4000, and stores 40 AssaultRifle
		// rounds. Its success dialog closes within a second.
		Run ("call StoreManager.onItemClick StG 44", "wait 0.02");
		Assert.Equal ("4000", Balance ());
		Assert.False (new StoreItemBO { preferenceKey = "AssaultRifle" }.getitemstate ());
		Assert.False (Buyable ("StG 44"));
		Assert.Equal (40, PlayerPrefs.GetInt ("AssaultRifleBullets"));
		Assert.True (Shown ("purchaseSucessDilog"));
		Run ("wait 1");
		Assert.False (Shown ("purchaseSucessDilog"));
		// The repeat click on StG 44 is free and Trevor costs 3000, so 1000 is left. Boss costs
		// more than that, so the not-enough dialog opens and the item stays for sale.
		Run ("call StoreManager.onItemClick StG 44", "call StoreManager.onItemClick Trevor", "wait 0.02");
		Assert.Equal ("1000", Balance ());
		Assert.Equal (1, Preferences.Instance.CurrentPlayer);
		Run ("call StoreManager.onItemClick Boss", "wait 0.02");
		Assert.Equal ("1000", Balance ());
		Assert.True (Shown ("NotEnoughDilog") && Buyable ("Boss"));
		Run ("call StoreManager.HideNotEnoughCoinsDialog");
		Assert.False (Shown ("NotEnoughDilog"));
	}

	[Fact]
	public void ConsumablesSellAgainAndAgain () {
		Open (2500);
		// 2500 pays for two drinks and one each of auto reload, auto aim and auto headshot, with
		// nothing left; both drinks count, so RevivePotion is 2.
		Run ("call StoreManager.onItemClick Drink", "call StoreManager.onItemClick Drink", "call StoreManager.onItemClick AutoRelode",
			"call StoreManager.onItemClick AutoAim", "call StoreManager.onItemClick AutoHeadShoot", "wait 0.02");
		Assert.Equal ("00", Balance ());
		Assert.Equal ("2 1 1 1", Preferences.Instance.RevivePotion + " " + Preferences.Instance.AutoReload + " " + Preferences.Instance.AutoAim + " " + Preferences.Instance.AutoHeadShoot);
	}

	[Fact]
	public void AmmunitionAddsPricePerUnitRounds () {
		Open (1000);
		// This item costs 300, taking 1000 to 700, and adds 30 rounds under AssaultRifleBullets.
		Run ("call StoreManager.onBulletClick Pistol3Bullets", "wait 0.02");
		Assert.Equal (30, PlayerPrefs.GetInt ("AssaultRifleBullets"));
		Assert.Equal ("700", Balance ());
	}

	[Fact]
	public void CurrencyPacksAreNeverPaid () {
		Open (0);
		// A currency pack only logs that it was not purchased, and the balance stays at 00.
		Run ("call StoreManager.onItemClick BuksPack3", "wait 0.02");
		Assert.Contains ("BucksPack3 not purchased", output.ToString ());
		Assert.Equal ("00", Balance ());
	}

	[Fact]
	public void BackOpensTheMenuAndAPlayerCanBeChosen () {
		Open (0);
		// setplayer changes CurrentPlayer without any charge.
		Run ("call StoreManager.setplayer 2");
		Assert.Equal (2, Preferences.Instance.CurrentPlayer);
		Run ("call StoreManager.Back", "wait 0.02");
		Assert.Contains ("Main menu", output.ToString ());
	}
}
