using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Singleton store that keeps the coin balance in PlayerPrefs and grants items when purchase or
/// rewarded-video callbacks arrive.
/// </summary>
public class MyStoreHandler : MonoBehaviour,IGSSInAppPurchases, RewardedVideoListenrer {
    private int totalCoins;

    [Header("######### Rewards per Level #########")]
    public int[] totalRewardsPerLevel;

    [Header("######### Cost of Product #########")]
    public int[] costOfProduct;

    [Header("######### Video Ads Rewards and Coins Packs #########")]
    [SerializeField]
    private bool inMyStoreRewardedAds = false;
    public int videoReward;
    public int firstPack;
    public int secondPack;
    public int thirdPack;

    [Header("######### Store Related Buttons #########")]
    public GameObject RemoveAdsButton;
    public GameObject unlockAllButton;
    public GameObject inAppSheet;

    [Header("######### PELDERIX-INAPPS Script Reference #########")]
    public PELDERIXInAppPurchases pelderixInApp;
    public static MyStoreHandler myStoreInstance;

    /// <summary>
    /// The first instance becomes myStoreInstance; any later copy destroys its own GameObject, so
    /// only the first one outlives scene loads.
    /// </summary>
    private void Awake()
    {
        if (myStoreInstance == null)
        {
            myStoreInstance = this;
        }
        else if (myStoreInstance != this)
        {
            Destroy(gameObject);
        }
        DontDestroyOnLoad(gameObject);
    }

    private void Start()
    {
        // A missing "RemoveAds" key reads as 0, so the button stays visible until that key is set
        // to 1.
        if (PlayerPrefs.GetInt("RemoveAds") == 1)
        {
            RemoveAdsButton.SetActive(false);
        }
        else
        {
            RemoveAdsButton.SetActive(true);
        }
    }

    public void initStore()
    {
        // Only while this flag is true does a finished rewarded video add videoReward coins;
        // otherwise completions are ignored here.
        inMyStoreRewardedAds = true;
    }

    /// <summary>
    /// The balance is always read from PlayerPrefs, not from the totalCoins field; a missing key
    /// gives 0.
    /// </summary>
    public int getTotalCoins()
    {
        int myTotalCoins = PlayerPrefs.GetInt("totalCoins_Earned");
        return myTotalCoins;
    }

    public void disableStore()
    {
        inMyStoreRewardedAds = false;
    }

    /// <summary>
    /// Overwrites the stored balance, so callers add to getTotalCoins() first: 120 stored plus a 50
    /// reward stores 170.
    /// </summary>
    public void setTotalCoins(int temp)
    {
        totalCoins = temp;
        PlayerPrefs.SetInt("totalCoins_Earned", totalCoins);
    }

    /// <summary>
    /// levelNumber indexes the array directly and must be in 0..Length-1, or an
    /// IndexOutOfRangeException is thrown.
    /// </summary>
    public int assignCoinsPerLevel(int levelNumber)
    {
        return totalRewardsPerLevel[levelNumber];
    }

    bool returnCheckTotalCoinsForProduct(int productNumber)
    {
        if (getTotalCoins() >= costOfProduct[productNumber])
        {
            return true;
        }
        return false; 
    }

    /// <summary>
    /// Returns true when the stored balance covers costOfProduct[productNumber]; the balance itself
    /// is left unchanged.
    /// </summary>
    public bool buyProduct(int productNumber)
    {
        if (returnCheckTotalCoinsForProduct(productNumber))
        {
            return true;
        }
        return false;
    }

    public int returnCostOfProduct(int productNumber)
    {
        return costOfProduct[productNumber];
    }

    public void showRewardedAd()
    {
        AdsUtility.showRewardedVideo(this);
    }

    public void RewardedVideoComplete()
    {
        if (inMyStoreRewardedAds)
        {
            // Goes through the static instance, so the coins are added to the shared PlayerPrefs
            // balance.
            myStoreInstance.setTotalCoins((myStoreInstance.getTotalCoins() + videoReward));
        }
    }

    // INAPPS

    public void buyInApp(int temp)
    {
		// temp is an index into SKUS; PurchaseSuccessful maps the same slots to rewards.
		handlerIAPItem(pelderixInApp.SKUS[temp].ID);
    }

    // IAP
    public void handlerIAPItem(string id)
    {
        // Call PurchaseItem(id) when a user attempts to buy the product, where the argument is the associated id from the SKU.
        PELDERIXInAppPurchases.PurchaseItem(id, this);
    }

    /// <summary>
    /// Each branch compares Id with a fixed SKUS slot: 0 removes ads, 1 unlocks levels, 2 to 4 add
    /// coin packs, 5 unlocks cars, 6 unlocks levels and removes ads. SKUS needs at least seven
    /// entries in this order, or indexing throws.
    /// </summary>
    public void PurchaseSuccessful(string Id)
    {
        // Feed the plugin with a function to be called on a successful purchase.
        // This would have a string variable of 'Id' as an argument, this argument would be the string of the ID you attempted to purchase

        if (Id.Equals(pelderixInApp.SKUS[0].ID))
        {
            // Remove Ads
            AdsUtility.removeAds();
            RemoveAdsButton.SetActive(false);
        }

        // Writes 11 to the unlocked-level pref, then has the menu recheck its levels.
        if (Id.Equals(pelderixInApp.SKUS[1].ID))
        {
            // Unlock Levels                                       
            PlayerPrefs.SetInt(GameConstant.unlockLevelsPref, 11);
            Menus_Script_Handler.msh.levelCheck();
        }

        if (Id.Equals(pelderixInApp.SKUS[2].ID))
        {
            // Collect first coins pack
            myStoreInstance.setTotalCoins((myStoreInstance.getTotalCoins() + firstPack));
        }

        if (Id.Equals(pelderixInApp.SKUS[3].ID))
        {
            // Collect second coins pack
            myStoreInstance.setTotalCoins((myStoreInstance.getTotalCoins() + secondPack));
        }

        if (Id.Equals(pelderixInApp.SKUS[4].ID))
        {
            // Collect third coins pack
            myStoreInstance.setTotalCoins((myStoreInstance.getTotalCoins() + thirdPack));
        }

        if (Id.Equals(pelderixInApp.SKUS[5].ID))
        {
            // Unlock All Cars                                       
            for (int temp = 0; temp < 5; temp++)
            {
                // Writes keys "Car0" through "Car4", so exactly five cars are unlocked.
                PlayerPrefs.SetInt("Car" + temp, 1);               
            }
        }

        // Repeats the level unlock and the ad removal, and also hides unlockAllButton.
        if (Id.Equals(pelderixInApp.SKUS[6].ID))
        {
            // Unlock All
            PlayerPrefs.SetInt(GameConstant.unlockLevelsPref, 11);
            Menus_Script_Handler.msh.levelCheck();
            AdsUtility.removeAds();
            RemoveAdsButton.SetActive(false);
            unlockAllButton.SetActive(false);
        }
    }

    /// <summary>
    /// Passes this object as the callback target, the same way PurchaseItem does.
    /// </summary>
    public void RestoreButtonClick()
    {
        PELDERIXInAppPurchases.restorePurchases(this);
    }

    public void PurchaseFailed(string Id)
    {
        // Feed the plugin with a function to be called on a failed purchase (or on cancel button click).
        // This would have a string variable of 'Id' as an argument, this argument would be the string of the ID you attempted to purchase

        if (pelderixInApp.SKUS[0].ID.Equals(Id))
        {
            // Remove Ads InApp Canceled.
            Debug.Log("######################## Remove Ads InApp Canceled ###########################");
        }

        if (pelderixInApp.SKUS[1].ID.Equals(Id))
        {
            // Unlock All(Levels) InApp Canceled.
            Debug.Log("######################## Unlock All(Levels) InApp Canceled ###########################");
        }

        if (pelderixInApp.SKUS[2].ID.Equals(Id))
        {
            Debug.Log("######################## Unlock All(Levels) InApp Canceled ###########################");
        }

        if (pelderixInApp.SKUS[3].ID.Equals(Id))
        {
            Debug.Log("######################## Unlock All(Levels) InApp Canceled ###########################");
        }

        if (pelderixInApp.SKUS[4].ID.Equals(Id))
        {
            Debug.Log("######################## Unlock All(Levels) InApp Canceled ###########################");
        }

        if (pelderixInApp.SKUS[5].ID.Equals(Id))
        {
            Debug.Log("######################## Unlock All(Levels) InApp Canceled ###########################");
        }

        if (pelderixInApp.SKUS[6].ID.Equals(Id))
        {
            // Unlock All InApp Canceled.
            Debug.Log("######################## Unlock All(Levels) InApp Canceled ###########################");
        }

        // Runs for every failed Id, whether or not it matched a slot, and closes the purchase
        // sheet.
        inAppSheet.SetActive(false);
    }
}
