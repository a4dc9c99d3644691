/*
 * Runs in-app purchasing through Unibiller and records ownership in PlayerPrefs, keyed by store id
 * with value 1. A single persistent instance subscribes to purchase completions and rewarded ads
 * in Awake; completed purchases and build-included products go through finished, which expands
 * packs and premium into the products they contain and refreshes fuel, offer and menu UI.
 */
using UnityEngine;

public class InAppManager : MonoBehaviour {

    public static string GAS_INITIALIZED = "GAS_INITIALIZED";

	/// <summary>
	/// Set in Awake; the static methods reach the menu controller and included lists through it, so
	/// this object must exist first.
	/// </summary>
	public static InAppManager instance;
    public static string IAP_ALL_PRODUCTS = "packall";
    public static string IAP_PREMIUM_SUBSCRIBE = "premiumsubscribe";
    public static string IAP_FULL_GAS= "fullgas";
    public static string IAP_PACK_SMALL = "packsmall";
    public static string IAP_PACK_MILITARY = "packmilitary";
    public static string IAP_PACK_COMMERCIAL = "packcommercial";
	public static string IAP_PACK_EUROPE = "europepack";
	public static string IAP_PACK_AMERICA = "northamericapack";

    /// <summary>
    /// Bare product ids granted by the Europe and North America packs; GetProductBundleId prefixes
    /// each before use.
    /// </summary>
    public static string[] europeCities = { "bargteheide", "foggyfield", "gaushornermoor", "heringsdorfairport", "luebeckairport", "stpeter", "wiesbeischiphorst", "winterpark" };
    public static string[] northAmericaCities = { "elfarobeach", "golfcourse", "schollhall", "sportplaza", "summerpark", "tellingstedt" };

    public static string[] rcCommercial= { "arbus_380_neo_emarites", "boing_747_8i_lifthanza", "cezna_182" };
    public static string[] rcSmall = { "cezna_172", "foker_dreidcke_1", "mc_300_bloodhorse", "ailerontrainner" };
    public static string[] rcMilitary = { "spitfire_super_world_war_2", "zero_a6_mitshu", "richtofe_red_baron_war_1" , "fighter_14", "fighter_15",
        "fighter_22", "corair_fu41_after_world_war", "corair_fu41_world_war_2"};

    /// <summary>
    /// Products granted without purchase, chosen by the build's platform type in OwnProducts.
    /// </summary>
    public string[] includedOnFree;

    public string[] includedOnPaid;

    public string[] includedOnPremium;


    public TextAsset[] includedAssets;

    MenuController menuController;

    /// <summary>
    /// Subscribing here routes every Unibiller purchase completion into finished and each finished
    /// rewarded ad into onRewardedFinish.
    /// </summary>
    public void Awake(){
		instance = this;

		DontDestroyOnLoad(this.gameObject);
		
		TGMediation.onRewardedFinish+= onRewardedFinish;
		Unibiller.onPurchaseCompleted += finished;

	}

	void Start(){
		
		DontDestroyOnLoad(this.gameObject);
		// Runs after Awake has set instance, which OwnProducts needs.
		OwnProducts();
	}


	public void onRewardedFinish(){
		Debug.Log("InAppManager REWARDED --> UPDATE MODE");
		UpdateGas(1);
    }


	/// <summary>
	/// Passes the amount to TGMediation.AddRewardCount, then refreshes the fuel button found in the
	/// scene.
	/// </summary>
	public static void UpdateGas(int gasAmount)
    {
		TGMediation.AddRewardCount(gasAmount);
        ButtonFuel buttonFuel = FindObjectOfType<ButtonFuel>();
        buttonFuel.UpdateFuel();
    }

    #region AppStore Purchase Handling

    public static string GetProductBundleId(string productId)
    {
        // Builds the store id by prefixing the platform bundle id: productId fullgas becomes
        // bundleID.fullgas.
        return PublishSettingsController.publishingPlatform.bundleID + "." + productId;
    }

    public string GetItemPrice(string itemName)
    {
        // Normalises the name, then returns the store's localised price, or "loading..." until
        // Unibiller knows the item.
        itemName = itemName.ToLower().Trim();

        Debug.Log("[INAPPMANAGER] ProductBundleID: " + GetProductBundleId(itemName));

        PurchasableItem item = Unibiller.GetPurchasableItemById(GetProductBundleId(itemName));
        if (item != null)
        {
            return item.localizedPriceString;
        }
        else
        {
            return ("loading...");
        }
    }

    public bool CheckOwnsItem(string itemName)
    {

        // A key never set reads as 0, so unknown products count as not owned; itemName is used as
        // given, without lowercasing.
        int owned = PlayerPrefs.GetInt(GetProductBundleId(itemName));
        if (owned == 0)
        {
            return false;
        }
        else
        {
            return true;
        }

    }

    public void StartPurchase(string productId)
    {
        Debug.Log("StartPurchase = " + productId);
        productId = productId.ToLower();
        // Owned products aren't sent to the store again; completion arrives later through
        // onPurchaseCompleted, not from this call.
        if (PlayerPrefs.GetInt(GetProductBundleId(productId)) == 0)
        {
            Unibiller.initiatePurchase(GetProductBundleId(productId), string.Empty);
        }
    }

	public void RestoreAllPurchases(){

		Unibiller.restoreTransactions();

	}

    public static void SetProductAsOwned(string bundleId)
    {
        Debug.Log("bundleId owned: " +bundleId);

        PlayerPrefs.SetInt(bundleId, 1);

        PlayerPrefs.Save();
    }

	public static void CheckPremium()
	{
		// Reads the flag under the premium item's store id; at 1 it calls PurchaseRemoveAds and
		// HideBanner and sets infinite_fuel.
		int premiumPurchased = PlayerPrefs.GetInt(Unibiller.GetPurchasableItemById(GetProductBundleId(IAP_PREMIUM_SUBSCRIBE)).Id);

		if (premiumPurchased == 1)
		{
			Debug.Log("UNIBILL YOU'RE PREMIUM!");
			TGMediation.PurchaseRemoveAds();
			Debug.Log("InAppManager CheckPremium() HideBanner");
			TGMediation.HideBanner();

            PlayerPrefs.SetInt("infinite_fuel", 1);
            PlayerPrefs.Save();
        }
	}

    public static void UpdateOffers()
    {
        ButtonOffers buttonOffers = FindObjectOfType<ButtonOffers>();

        if (buttonOffers != null)
        {
            buttonOffers.UpdateOfferChecks();
        }
    }

    public static void OwnProducts()
    {
        // Free, Paid and Premium/Underground builds each get their own list; any other platform
        // type leaves this null and grants nothing.
        string[] productsToOwn=null;

        switch (PublishSettingsController.publishingPlatform.platformType)
        {
            case PublishingPlatform.PlatformType.Free:         
                productsToOwn = instance.includedOnFree;
                break;

            case PublishingPlatform.PlatformType.Paid:
                productsToOwn = instance.includedOnPaid;
                break;

            case PublishingPlatform.PlatformType.Premium:
            case PublishingPlatform.PlatformType.Underground:
                productsToOwn = instance.includedOnPremium;
                break;

        }

        if (productsToOwn != null)
        {
            for (int i = 0; i < productsToOwn.Length; i++)
            {
                string productId = GetProductBundleId(productsToOwn[i]);
                // Treated exactly like a completed purchase with an empty receipt, so packs in the
                // lists unlock their members too.
                InAppManager.finished(productId, string.Empty);
            }
        }
    }

	public static void SetAllProductAsOwned(string receipt)
	{
        // Marks every item the store knows as owned, and passes the receipt to the menu when one
        // is present.
        foreach(PurchasableItem pItem in Unibiller.AllPurchasableItems)
        {
            SetProductAsOwned(pItem.Id);

            if (instance.menuController != null)
            {
                instance.menuController.UpdatePurchaseInfo(pItem.Id, receipt);
            }
        }
	}

    public static void finished(string bundleId, string receipt)
    {
        // Looked up once and kept for the branches below.
        if (instance.menuController == null)
        {
            instance.menuController = FindObjectOfType<MenuController>();
        }

        // Dispatches on which store item completed, comparing against each product's store id;
        // anything unmatched counts as a single product and falls to the last branch.
        if (bundleId == Unibiller.GetPurchasableItemById(GetProductBundleId(IAP_PREMIUM_SUBSCRIBE)).Id)
        {
            // Passes the bare product id, not a bundle id, into this same method.
            InAppManager.finished(InAppManager.IAP_ALL_PRODUCTS, null);

            MenuController menuController = FindObjectOfType<MenuController>();
            if (menuController != null)
            {
                menuController.buttonFuelImg.SetActive(false);
            }

            TGMediation.SetRewardToMax();

            TGMediation.PurchaseRemoveAds();

            // Set before CheckPremium, which reads this same key and grants infinite fuel only
            // when it is 1.
            SetProductAsOwned(bundleId);

            //a assinatura premium tb habilitará esta opção exclusiva
            UpdateOffers();

		CheckPremium();
        }

		else if (bundleId == Unibiller.GetPurchasableItemById(GetProductBundleId(IAP_ALL_PRODUCTS)).Id)
		{
            // The all-products pack unlocks every store item, then flags premium and the pack
            // itself, sets infinite fuel directly and reruns the premium check.
            SetAllProductAsOwned(receipt);


            //habilita tb os items comprados assinando a premium
            SetProductAsOwned(InAppManager.GetProductBundleId(InAppManager.IAP_PREMIUM_SUBSCRIBE));
            SetProductAsOwned(InAppManager.GetProductBundleId(InAppManager.IAP_ALL_PRODUCTS));

            PlayerPrefs.SetInt("infinite_fuel", 1);

            UpdateOffers();
            PlayerPrefs.Save();
            CheckPremium();

			MenuController menuController=FindObjectOfType<MenuController>();
			if(menuController!=null){
				menuController.buttonFuelImg.SetActive(false);
				menuController.offerButton.SetActive(false);
				
			}
		}

        else if (bundleId == Unibiller.GetPurchasableItemById(GetProductBundleId(IAP_FULL_GAS)).Id)
        {
            // Calls SetRewardToMax, then refreshes the fuel button if one is in the scene.
            finished(IAP_ALL_PRODUCTS, null);
            TGMediation.SetRewardToMax();

            ButtonFuel buttonFuel = FindObjectOfType<ButtonFuel>();
            if (buttonFuel != null)
            {
                buttonFuel.UpdateFuel();
            }
        }
        else if (bundleId == Unibiller.GetPurchasableItemById(GetProductBundleId(IAP_PACK_SMALL)).Id)
        {
            finished(IAP_ALL_PRODUCTS, null);
            // Each pack marks its member products owned and reports them to the menu controller
            // found above, then flags the pack itself and refreshes offers; a small pack grants
            // the four rcSmall entries plus its own id.
            for (int i = 0; i < rcSmall.Length; i++)
            {
                SetProductAsOwned(Unibiller.GetPurchasableItemById(GetProductBundleId(rcSmall[i])).Id);
                instance.menuController.UpdatePurchaseInfo(Unibiller.GetPurchasableItemById(GetProductBundleId(rcSmall[i])).Id, receipt);
            }

            SetProductAsOwned(bundleId);

            UpdateOffers();
        }
        else if (bundleId == Unibiller.GetPurchasableItemById(GetProductBundleId(IAP_PACK_COMMERCIAL)).Id)
        {
            finished(IAP_ALL_PRODUCTS, null);
            for (int i = 0; i < rcCommercial.Length; i++)
            {
                SetProductAsOwned(Unibiller.GetPurchasableItemById(GetProductBundleId(rcCommercial[i])).Id);
                instance.menuController.UpdatePurchaseInfo(Unibiller.GetPurchasableItemById(GetProductBundleId(rcCommercial[i])).Id, receipt);
            }

            SetProductAsOwned(bundleId);

            UpdateOffers();
        }
        else if (bundleId == Unibiller.GetPurchasableItemById(GetProductBundleId(IAP_PACK_MILITARY)).Id)
        {
            finished(IAP_ALL_PRODUCTS, null);
            for (int i = 0; i < rcMilitary.Length; i++)
            {
                SetProductAsOwned(Unibiller.GetPurchasableItemById(GetProductBundleId(rcMilitary[i])).Id);
                instance.menuController.UpdatePurchaseInfo(Unibiller.GetPurchasableItemById(GetProductBundleId(rcMilitary[i])).Id, receipt);
            }
            SetProductAsOwned(bundleId);

            UpdateOffers();
        }

		else if (bundleId == Unibiller.GetPurchasableItemById(GetProductBundleId(IAP_PACK_EUROPE)).Id)
        {
            finished(IAP_ALL_PRODUCTS, null);
            for (int i = 0; i < europeCities.Length; i++)
            {
				SetProductAsOwned(Unibiller.GetPurchasableItemById(GetProductBundleId(europeCities[i])).Id);
				instance.menuController.UpdatePurchaseInfo(Unibiller.GetPurchasableItemById(GetProductBundleId(europeCities[i])).Id, receipt);
            }
			SetProductAsOwned(bundleId);

            UpdateOffers();
        }
		else if (bundleId == Unibiller.GetPurchasableItemById(GetProductBundleId(IAP_PACK_AMERICA)).Id)
        {
            finished(IAP_ALL_PRODUCTS, null);
            for (int i = 0; i < northAmericaCities.Length; i++)
            {
				SetProductAsOwned(Unibiller.GetPurchasableItemById(GetProductBundleId(northAmericaCities[i])).Id);
				instance.menuController.UpdatePurchaseInfo(Unibiller.GetPurchasableItemById(GetProductBundleId(northAmericaCities[i])).Id, receipt);
            }
			SetProductAsOwned(bundleId);

            UpdateOffers();
        }

        else
        {
            // A single product: flagged owned and reported to the menu when a menu controller was
            // found.
            SetProductAsOwned(bundleId);

            if (instance.menuController != null)
            {
                instance.menuController.UpdatePurchaseInfo(bundleId, receipt);
            }

		}
	}
	#endregion
}
