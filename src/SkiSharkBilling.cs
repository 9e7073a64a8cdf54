/*
 * Connects the menu's shop UI to the Soomla store. Start initializes the store once with
 * SkiSharkAssets, starts the background billing service and attaches the event handlers. It then
 * removes one unit of each level good that is held, hides the unlock labels of goods still held,
 * and shows the crystal balance. Crystal packs are bought with real money through
 * PressBuyCrystalsBtn, and _canPressBtn blocks further presses until a purchase finishes or is
 * cancelled. Each level button either buys its good with crystals, after which onItemPurchased
 * loads the scene, or uses up a good already held and loads the scene directly.
 */
using UnityEngine;
using Soomla.Store;
using Soomla;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SkiSharkBilling : MonoBehaviour {

	/// <summary>
	/// Assigned in Awake. MenuManager reaches this object through it, so this object must be
	/// present in the menu scene before the shop buttons are used.
	/// </summary>
	public static SkiSharkBilling Instance;

	/// <summary>
	/// CheckIfBoughtLevels hides each of these labels when the matching good's balance is above
	/// zero. Any of them may be left unassigned, because that method checks for null.
	/// </summary>
	public GameObject unlockFor1000LabelNightLevel;
	public GameObject unlockFor1000LabelExtraTimeLevel;
    public GameObject unlockFor1000LabelExtraLifeLevel;
    public GameObject unlockFor2000LabelExtraLifeNightLevel;
    public GameObject unlockFor4000LabelExtraTimeBirds;

	/// <summary>
	/// PressBuyCrystalsBtn clears this flag, and onItemPurchased or onMarketPurchaseCancelled sets
	/// it again. Presses made in between are ignored.
	/// </summary>
	bool _canPressBtn = true;

	/// <summary>
	/// These may be left empty in the inspector, in which case UpdateCrystalsCountLabels borrows
	/// MenuManager's labels.
	/// </summary>
	public Text crystalsCountMainMenu;
	public Text crystalsCountShop;

	public GameObject haveNotEnoughtCrystalsGO;
	public GameObject mainMenuCanvasGO;
	public GameObject loadingCanvasGO;

	void Awake() {
		Instance = this;
	}

	void Start() {
		// The guard lets Start run on later visits to this scene without initializing the store
		// twice.
		if(!SoomlaStore.Initialized) {
			SoomlaStore.Initialize(new SkiSharkAssets());
		}

		SoomlaStore.StartIabServiceInBg();

		StoreEvents.OnMarketPurchase += onMarketPurchase;		
		StoreEvents.OnMarketRefund += onMarketRefund;		
		StoreEvents.OnItemPurchased += onItemPurchased;		
		StoreEvents.OnGoodEquipped += onGoodEquipped;		
		StoreEvents.OnGoodUnEquipped += onGoodUnequipped;		
		StoreEvents.OnGoodUpgrade += onGoodUpgrade;		
		StoreEvents.OnBillingSupported += onBillingSupported;		
		StoreEvents.OnBillingNotSupported += onBillingNotSupported;		
		StoreEvents.OnMarketPurchaseStarted += onMarketPurchaseStarted;		
		StoreEvents.OnItemPurchaseStarted += onItemPurchaseStarted;		
		StoreEvents.OnCurrencyBalanceChanged += onCurrencyBalanceChanged;		
		StoreEvents.OnGoodBalanceChanged += onGoodBalanceChanged;		
		StoreEvents.OnMarketPurchaseCancelled += onMarketPurchaseCancelled;		
		StoreEvents.OnRestoreTransactionsStarted += onRestoreTransactionsStarted;		
		StoreEvents.OnRestoreTransactionsFinished += onRestoreTransactionsFinished;		
		StoreEvents.OnSoomlaStoreInitialized += onSoomlaStoreInitialized;
		StoreEvents.OnUnexpectedStoreError += onUnexpectedStoreError;

        // For example, a night-level balance of 1 drops to 0 here, so CheckIfBoughtLevels below
        // leaves that good's unlock label showing.
        TakeLevelsGoods();

		CheckIfBoughtLevels ();

        UpdateCrystalsCountLabels();

	}

    /// <summary>
    /// Each balance is checked before TakeItem, so a zero balance is left alone. At most one unit
    /// of each good is removed per call.
    /// </summary>
    void TakeLevelsGoods()
    {
        if (StoreInventory.GetItemBalance(SkiSharkAssets.NIGHT_LEVEL_ITEM_ID) > 0)
        {
            StoreInventory.TakeItem(SkiSharkAssets.NIGHT_LEVEL_ITEM_ID, 1);
        }

        if (StoreInventory.GetItemBalance(SkiSharkAssets.EXTRA_TIME_ITEM_ID) > 0)
        {
            StoreInventory.TakeItem(SkiSharkAssets.EXTRA_TIME_ITEM_ID, 1);
        }

        if (StoreInventory.GetItemBalance(SkiSharkAssets.EXTRA_LIFE_ITEM_ID) > 0)
        {
            StoreInventory.TakeItem(SkiSharkAssets.EXTRA_LIFE_ITEM_ID, 1);
        }

        if (StoreInventory.GetItemBalance(SkiSharkAssets.EXTRA_LIFE_NIGHT_ITEM_ID) > 0)
        {
            StoreInventory.TakeItem(SkiSharkAssets.EXTRA_LIFE_NIGHT_ITEM_ID, 1);
        }

        if (StoreInventory.GetItemBalance(SkiSharkAssets.EXTRA_TIME_BIRDS_ITEM_ID) > 0)
        {
            StoreInventory.TakeItem(SkiSharkAssets.EXTRA_TIME_BIRDS_ITEM_ID, 1);
        }
    }

    /** Event handlers **/

    public void onUnexpectedStoreError(int errorCode)
    {
        // This handler only logs the code. Unlike a cancellation, it leaves _canPressBtn
        // unchanged.
        Soomla.SoomlaUtils.LogError("ExampleEventHandler", "error with code: " + errorCode);
    }

    /// <summary>
    /// After a real-money pack purchase, this refreshes the balance text. The unlock labels are
    /// refreshed by onCurrencyBalanceChanged.
    /// </summary>
    public void onMarketPurchase(PurchasableVirtualItem pvi, string payload, Dictionary<string, string> extra)
    {
        UpdateCrystalsCountLabels();
    }


    public void onMarketRefund(PurchasableVirtualItem pvi)
    {
    }


    /// <summary>
    /// Each ID test is separate, and a crystal-pack ID matches none of them, so only level goods
    /// load a scene. Setting _canPressBtn releases the lock taken by PressBuyCrystalsBtn.
    /// </summary>
    public void onItemPurchased(PurchasableVirtualItem pvi, string payload)
    {
        UpdateCrystalsCountLabels();

		// The good bought here is not taken at this point. TakeLevelsGoods removes it the next
		// time this component starts.
		if(pvi.ID == SkiSharkAssets.NIGHT_LEVEL_ITEM_ID) {
			SceneManager.LoadScene ("NightLevel");
		}
		if(pvi.ID == SkiSharkAssets.EXTRA_TIME_ITEM_ID) {
			SceneManager.LoadScene ("ExtraTimeLevel");
		}
        if (pvi.ID == SkiSharkAssets.EXTRA_LIFE_ITEM_ID)
        {
            SceneManager.LoadScene("ExtraLifeLevel");
        }
        if (pvi.ID == SkiSharkAssets.EXTRA_LIFE_NIGHT_ITEM_ID)
        {
            SceneManager.LoadScene("ExtraLifeNightLevel");
        }
        if (pvi.ID == SkiSharkAssets.EXTRA_TIME_BIRDS_ITEM_ID)
        {
            SceneManager.LoadScene("ExtraTimeBirds");
        }
        _canPressBtn = true;
    }


    public void onGoodEquipped(EquippableVG good)
    {
    }


    public void onGoodUnequipped(EquippableVG good)
    {
    }


    public void onGoodUpgrade(VirtualGood good, UpgradeVG currentUpgrade)
    {
    }


    public void onBillingSupported()
    {
    }


    public void onBillingNotSupported()
    {
    }

    public void onMarketPurchaseStarted(PurchasableVirtualItem pvi)
    {
    }

    public void onItemPurchaseStarted(PurchasableVirtualItem pvi)
    {
    }

    /// <summary>
    /// Releases the lock so that another pack can be chosen after the store dialog is dismissed.
    /// </summary>
    public void onMarketPurchaseCancelled(PurchasableVirtualItem pvi)
    {
        _canPressBtn = true;
    }

    /// <summary>
    /// Re-checks the unlock labels on every crystal balance change, including spending crystals on
    /// a good.
    /// </summary>
    public void onCurrencyBalanceChanged(VirtualCurrency virtualCurrency, int balance, int amountAdded)
    {
        CheckIfBoughtLevels();
    }

    public void onGoodBalanceChanged(VirtualGood good, int balance, int amountAdded)
    {
    }

    public void onRestoreTransactionsStarted()
    {
    }

    public void onRestoreTransactionsFinished(bool success)
    {
    }

    public void onSoomlaStoreInitialized()
    {
    }

	/// <summary>
	/// amount is a pack's crystal count as sent by a UI button; for example, 7000 buys 7000_pack.
	/// The flag is cleared before the purchase starts so that repeated taps are ignored. An amount
	/// that matches no case starts no purchase.
	/// </summary>
	public void PressBuyCrystalsBtn(int amount) {
        if (_canPressBtn)
        {
            _canPressBtn = false;
            switch (amount)
            {
                case 1000:
                    StoreInventory.BuyItem(SkiSharkAssets.PACK_1000_PRODUCT_ID);
                    break;
                case 3000:
                    StoreInventory.BuyItem(SkiSharkAssets.PACK_3000_PRODUCT_ID);
                    break;
                case 7000:
                    StoreInventory.BuyItem(SkiSharkAssets.PACK_7000_PRODUCT_ID);
                    break;
                case 13000:
                    StoreInventory.BuyItem(SkiSharkAssets.PACK_13000_PRODUCT_ID);
                    break;
                case 24000:
                    StoreInventory.BuyItem(SkiSharkAssets.PACK_24000_PRODUCT_ID);
                    break;
                case 60000:
                    StoreInventory.BuyItem(SkiSharkAssets.PACK_60000_PRODUCT_ID);
                    break;
                case 130000:
                    StoreInventory.BuyItem(SkiSharkAssets.PACK_130000_PRODUCT_ID);
                    break;
            }
        }
	}

	public void NotEnoughtCrystalsOK_OnClick() {
		haveNotEnoughtCrystalsGO.SetActive (false);
	}

	/// <summary>
	/// A purchase happens only when no night good is held and at least 1000 crystals are available.
	/// If one or more are held, one is used up and the level loads instead. Otherwise nothing
	/// happens: for example, with a balance of 0 and 800 crystals, both branches fail.
	/// </summary>
	public void Buy_NightLevel_OnClick() {
		if (StoreInventory.GetItemBalance(SkiSharkAssets.NIGHT_LEVEL_ITEM_ID) == 0 &&  StoreInventory.GetItemBalance(SkiSharkAssets.CRYSTAL_CURRENCY_ITEM_ID) >= 1000) {
			StoreInventory.BuyItem (SkiSharkAssets.NIGHT_LEVEL_ITEM_ID);
		} else if (StoreInventory.GetItemBalance (SkiSharkAssets.NIGHT_LEVEL_ITEM_ID) > 0) {
			// Showing the loading canvas first covers the menu while the scene loads.
			mainMenuCanvasGO.SetActive (false);
			loadingCanvasGO.SetActive (true);
			// Because the unit is taken here, TakeLevelsGoods finds nothing to remove on the next
			// return to the menu.
			StoreInventory.TakeItem (SkiSharkAssets.NIGHT_LEVEL_ITEM_ID, 1);
			SceneManager.LoadScene ("NightLevel");
		}
	}

	/// <summary>
	/// Same pattern as the night level, with a 1000-crystal threshold that matches this good's
	/// price in SkiSharkAssets.
	/// </summary>
	public void Buy_ExtraTimeLevel_OnClick() {
		if (StoreInventory.GetItemBalance(SkiSharkAssets.EXTRA_TIME_ITEM_ID) == 0 &&  StoreInventory.GetItemBalance(SkiSharkAssets.CRYSTAL_CURRENCY_ITEM_ID) >= 1000) {
			StoreInventory.BuyItem (SkiSharkAssets.EXTRA_TIME_ITEM_ID);
		} else if (StoreInventory.GetItemBalance (SkiSharkAssets.EXTRA_TIME_ITEM_ID) > 0) {
			mainMenuCanvasGO.SetActive (false);
			loadingCanvasGO.SetActive (true);
			StoreInventory.TakeItem (SkiSharkAssets.EXTRA_TIME_ITEM_ID, 1);
			SceneManager.LoadScene ("ExtraTimeLevel");
		}
	}

    /// <summary>
    /// Same pattern, with a 1000-crystal threshold.
    /// </summary>
    public void Buy_ExtraLifeLevel_OnClick()
    {
        if (StoreInventory.GetItemBalance(SkiSharkAssets.EXTRA_LIFE_ITEM_ID) == 0 && StoreInventory.GetItemBalance(SkiSharkAssets.CRYSTAL_CURRENCY_ITEM_ID) >= 1000)
        {
            StoreInventory.BuyItem(SkiSharkAssets.EXTRA_LIFE_ITEM_ID);
        }
        else if (StoreInventory.GetItemBalance(SkiSharkAssets.EXTRA_LIFE_ITEM_ID) > 0)
        {
            mainMenuCanvasGO.SetActive(false);
            loadingCanvasGO.SetActive(true);
            StoreInventory.TakeItem(SkiSharkAssets.EXTRA_LIFE_ITEM_ID, 1);
            SceneManager.LoadScene("ExtraLifeLevel");
        }
    }

    /// <summary>
    /// Same pattern, with a 2000-crystal threshold that matches the good's price.
    /// </summary>
    public void Buy_ExtraLifeNightLevel_OnClick()
    {
        if (StoreInventory.GetItemBalance(SkiSharkAssets.EXTRA_LIFE_NIGHT_ITEM_ID) == 0 && StoreInventory.GetItemBalance(SkiSharkAssets.CRYSTAL_CURRENCY_ITEM_ID) >= 2000)
        {
            StoreInventory.BuyItem(SkiSharkAssets.EXTRA_LIFE_NIGHT_ITEM_ID);
        }
        else if (StoreInventory.GetItemBalance(SkiSharkAssets.EXTRA_LIFE_NIGHT_ITEM_ID) > 0)
        {
            mainMenuCanvasGO.SetActive(false);
            loadingCanvasGO.SetActive(true);
            StoreInventory.TakeItem(SkiSharkAssets.EXTRA_LIFE_NIGHT_ITEM_ID, 1);
            SceneManager.LoadScene("ExtraLifeNightLevel");
        }
    }

    /// <summary>
    /// Same pattern, with a 4000-crystal threshold that matches the good's price.
    /// </summary>
    public void Buy_ExtraTimeBirds_OnClick()
    {
        if (StoreInventory.GetItemBalance(SkiSharkAssets.EXTRA_TIME_BIRDS_ITEM_ID) == 0 && StoreInventory.GetItemBalance(SkiSharkAssets.CRYSTAL_CURRENCY_ITEM_ID) >= 4000)
        {
            StoreInventory.BuyItem(SkiSharkAssets.EXTRA_TIME_BIRDS_ITEM_ID);
        }
        else if (StoreInventory.GetItemBalance(SkiSharkAssets.EXTRA_TIME_BIRDS_ITEM_ID) > 0)
        {
            mainMenuCanvasGO.SetActive(false);
            loadingCanvasGO.SetActive(true);
            StoreInventory.TakeItem(SkiSharkAssets.EXTRA_TIME_BIRDS_ITEM_ID, 1);
            SceneManager.LoadScene("ExtraTimeBirds");
        }
    }

	/// <summary>
	/// Stops the background billing service that Start began.
	/// </summary>
	public void Quit() {
		SoomlaStore.StopIabServiceInBg ();
	}

	/// <summary>
	/// This method only hides labels and never shows them again, so a hidden label stays hidden
	/// even after its good's balance returns to zero. The null checks let a scene leave out any of
	/// the labels.
	/// </summary>
	public void CheckIfBoughtLevels() {
		if(StoreInventory.GetItemBalance(SkiSharkAssets.NIGHT_LEVEL_ITEM_ID) > 0) {
			if(unlockFor1000LabelNightLevel != null) {
				unlockFor1000LabelNightLevel.SetActive (false);
			}
		}
		if(StoreInventory.GetItemBalance(SkiSharkAssets.EXTRA_TIME_ITEM_ID) > 0) {
			if(unlockFor1000LabelExtraTimeLevel != null) {
				unlockFor1000LabelExtraTimeLevel.SetActive (false);
			}
		}
        if (StoreInventory.GetItemBalance(SkiSharkAssets.EXTRA_LIFE_ITEM_ID) > 0)
        {
            if (unlockFor1000LabelExtraLifeLevel != null)
            {
                unlockFor1000LabelExtraLifeLevel.SetActive(false);
            }
        }
        if (StoreInventory.GetItemBalance(SkiSharkAssets.EXTRA_LIFE_NIGHT_ITEM_ID) > 0)
        {
            if (unlockFor2000LabelExtraLifeNightLevel != null)
            {
                unlockFor2000LabelExtraLifeNightLevel.SetActive(false);
            }
        }
        if (StoreInventory.GetItemBalance(SkiSharkAssets.EXTRA_TIME_BIRDS_ITEM_ID) > 0)
        {
            if (unlockFor4000LabelExtraTimeBirds != null)
            {
                unlockFor4000LabelExtraTimeBirds.SetActive(false);
            }
        }
    }

    /// <summary>
    /// activeSelf tests only each label's own flag, not its parents', so a label under a hidden
    /// canvas is still updated. Both labels read the same crystal balance from the store.
    /// </summary>
    public void UpdateCrystalsCountLabels() {
        if (crystalsCountMainMenu == null) {
            crystalsCountMainMenu = MenuManager.Instance.crystalsCountMainMenu;
			}
        if (crystalsCountShop == null) {
            crystalsCountShop = MenuManager.Instance.crystalsCountShop;
        }
        if (crystalsCountMainMenu.gameObject.activeSelf)
        {
            crystalsCountMainMenu.text = StoreInventory.GetItemBalance(SkiSharkAssets.CRYSTAL_CURRENCY_ITEM_ID).ToString();
        }
        if (crystalsCountShop.gameObject.activeSelf)
        {
            crystalsCountShop.text = StoreInventory.GetItemBalance(SkiSharkAssets.CRYSTAL_CURRENCY_ITEM_ID).ToString();
        }
    }
}
