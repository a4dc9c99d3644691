/*
 * Tests the menu scene's store: which products each edition owns, what a paid report unlocks, fuel
 * and ad flags, and the back key. Each test gets a fresh menu from its constructor, usually runs
 * one 1/60 s frame, then acts through the store or the billing stub. Results are read back through
 * CheckOwnsItem, PlayerPrefs flags and whether named objects are active.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : SceneTest {

	/// <summary>
	/// Prepended to a product id when reporting a payment, as in "com.rcflight.sim." +
	/// "winterpark".
	/// </summary>
	const string Bundle = "com.rcflight.sim.";
	/// <summary>
	/// Taken after Program.Menu, so every test queries the instance the menu set up.
	/// </summary>
	InAppManager store;

	// The example's menu: a Paid edition that includes the small pack, as it stands before its first frame.
	public MenuTests () {
		Program.Menu ();
		store = InAppManager.instance;
	}

	/// <summary>
	/// Reads only the object's own active flag; Named throws if no object has that name.
	/// </summary>
	static bool Shown (string name) => Named (name).activeSelf;

	static string Fuel => Named ("FuelButton").GetComponent<Text> ().text;

	[Fact]
	public void PaidEditionOwnsItsPackAndOnlyAPaidReportBuysAnother () {
		Engine.Frame (1 / 60f);
		Assert.All (InAppManager.rcSmall, id => Assert.True (store.CheckOwnsItem (id)));
		Assert.False (Shown ("cezna_172"));
		Assert.True (Shown ("packsmall"));
		Assert.Equal ("$3.99", store.GetItemPrice ("PackMilitary "));
		// An id with no known price yields the placeholder text rather than an error.
		Assert.Equal ("loading...", store.GetItemPrice ("nothing"));
		store.StartPurchase (InAppManager.IAP_PACK_MILITARY);
		// Neither starting a purchase nor restoring grants the pack here; only the later
		// ReportPaid does.
		store.RestoreAllPurchases ();
		Engine.Frame (1 / 60f);
		Assert.False (store.CheckOwnsItem (InAppManager.IAP_PACK_MILITARY));
		Assert.False (Shown ("packmilitary"));
		// One report grants the pack and every id in rcMilitary, and flips the visibility of
		// objects named after products.
		Unibiller.ReportPaid (Bundle + InAppManager.IAP_PACK_MILITARY);
		Assert.All (InAppManager.rcMilitary, id => Assert.True (store.CheckOwnsItem (id)));
		Assert.False (Shown ("spitfire_super_world_war_2"));
		Assert.True (store.CheckOwnsItem (InAppManager.IAP_PACK_MILITARY));
		Assert.True (Shown ("packmilitary"));
		Assert.True (Shown ("winterpark"));
	}

	[Theory]
	[InlineData (PublishingPlatform.PlatformType.Free)]
	[InlineData (PublishingPlatform.PlatformType.Paid)]
	[InlineData (PublishingPlatform.PlatformType.Premium)]
	[InlineData (PublishingPlatform.PlatformType.Underground)]
	public void EachEditionOwnsItsIncludedProducts (PublishingPlatform.PlatformType edition) {
		// Edition and included list are set before the first frame, and ownership is checked after
		// it.
		PublishSettingsController.publishingPlatform.platformType = edition;
		store.includedOnFree = new[] { "winterpark" };
		Engine.Frame (1 / 60f);
		Assert.Equal (edition == PublishingPlatform.PlatformType.Free, store.CheckOwnsItem ("winterpark"));
		Assert.Equal (edition == PublishingPlatform.PlatformType.Paid, store.CheckOwnsItem (InAppManager.IAP_PACK_SMALL));
		// Relies on enum order: Premium and Underground pass, Free and Paid don't.
		Assert.Equal (edition >= PublishingPlatform.PlatformType.Premium, store.CheckOwnsItem (InAppManager.IAP_PREMIUM_SUBSCRIBE));
	}

	[Fact]
	public void PremiumGivesInfiniteFuelAndNoAds () {
		Engine.Frame (1 / 60f);
		Unibiller.ReportPaid (Bundle + InAppManager.IAP_PREMIUM_SUBSCRIBE);
		Assert.True (store.CheckOwnsItem (InAppManager.IAP_PREMIUM_SUBSCRIBE));
		Assert.Equal (1, PlayerPrefs.GetInt ("infinite_fuel"));
		Assert.Equal (1, PlayerPrefs.GetInt ("ads_removed"));
		Assert.Equal (TGMediation.MaxRewardCount, TGMediation.GetRewardCount ());
		Assert.False (Shown ("FuelButtonImage"));
	}

	[Fact]
	public void AllProductsOwnsEveryProductWithInfiniteFuelAndNoAds () {
		Engine.Frame (1 / 60f);
		Unibiller.ReportPaid (Bundle + InAppManager.IAP_ALL_PRODUCTS);
		Assert.All (Unibiller.AllPurchasableItems, item => Assert.Equal (1, PlayerPrefs.GetInt (item.Id)));
		Assert.False (Shown ("winterpark"));
		Assert.Equal (1, PlayerPrefs.GetInt ("infinite_fuel"));
		Assert.Equal (1, PlayerPrefs.GetInt ("ads_removed"));
		Assert.False (Shown ("FuelButtonImage"));
		Assert.False (Shown ("OfferButton"));
	}

	[Fact]
	public void FullGasFillsTheFuel () {
		Engine.Frame (1 / 60f);
		Unibiller.ReportPaid (Bundle + InAppManager.IAP_FULL_GAS);
		// Fuel text becomes the maximum, yet infinite_fuel stays at GetInt's default 0.
		Assert.Equal (TGMediation.MaxRewardCount.ToString (), Fuel);
		Assert.Equal (0, PlayerPrefs.GetInt ("infinite_fuel"));
	}

	[Fact]
	public void SingleProductIsOwnedAndUnlocked () {
		Engine.Frame (1 / 60f);
		Unibiller.ReportPaid (Bundle + "winterpark");
		Assert.True (store.CheckOwnsItem ("winterpark"));
		Assert.False (Shown ("winterpark"));
		Assert.True (Shown ("spitfire_super_world_war_2"));
	}

	[Fact]
	public void FinishedRewardedAdAddsOneFuelAndShowsIt () {
		Engine.Frame (1 / 60f);
		// The base constructor nulls this delegate, so the menu must have set it again; from zero
		// fuel one reward shows "1".
		TGMediation.onRewardedFinish ();
		Assert.Equal ("1", Fuel);
	}

	[Fact]
	public void BackButtonInMenuTogglesTheCloseDialogAndClosesScreens () {
		// With nothing open, one press opens CloseGame; the next press closes it along with
		// Offers.
		Escape ();
		Assert.True (Shown ("CloseGame"));
		Named ("Offers").SetActive (true);
		Escape ();
		Assert.False (Shown ("CloseGame"));
		Assert.False (Shown ("Offers"));
		foreach (string screen in new[] { "Offers", "Fuel", "ErrorDialog" }) {
			Named (screen).SetActive (true);
			Escape ();
			Assert.False (Shown (screen));
			Assert.False (Shown ("CloseGame"));
		}
	}
}
