/*
 * Connects the game to Google Play billing through OpenIAB. On enable it subscribes to billing
 * events and initializes the library. Once billing is reported as supported, it queries all
 * thirteen known SKUs and consumes any purchases already owned. Successful purchases are consumed
 * at once, and rewards are granted only in the consume-success handler. That handler looks up the
 * SKU in StoreController and adds lives, coins or both to GameManager. OnDestroy removes the
 * subscriptions.
 */
using UnityEngine;
using OnePF;

public class InAppController : MonoBehaviour
{
	/// <summary>
	/// SKU strings sent to queryInventory and matched against purchase.Sku through
	/// StoreController.getStoreItem.
	/// </summary>
	public const string COINS_10000 = "10000_taxi_coins";
	public const string COINS_45000 = "45000_taxi_coins";
	public const string COINS_120000 = "120000_taxi_coins";
	public const string COINS_300000 = "300000_taxi_coins";
	public const string COINS_650000 = "650000_taxi_coins";
	
	public const string LIVES_50 = "50_taxi_lives";
	public const string LIVES_120 = "120_taxi_lives";
	public const string LIVES_300 = "300_taxi_lives";
	public const string LIVES_700 = "700_taxi_lives";
	
	public const string LIVES_COINS_30 = "30000_taxi_coins_30_taxi_lives";
	public const string LIVES_COINS_100 = "100000_taxi_coins_100_taxi_lives";
	public const string LIVES_COINS_500 = "500000_taxi_coins_500_taxi_lives";
	public const string LIVES_COINS_1000 = "1000000_taxi_coins_1000_taxi_lives";

	void OnEnable()
	{
		LogMessage("InAppController awake ");
		// Listen to all billing events
		OpenIABEventManager.billingSupportedEvent += OnBillingSupportedEvent;
		OpenIABEventManager.billingNotSupportedEvent += OnBillingNotSupportedEvent;
		OpenIABEventManager.queryInventorySucceededEvent += OnQueryInventorySucceededEvent;
		OpenIABEventManager.queryInventoryFailedEvent += OnQueryInventoryFailedEvent;
		OpenIABEventManager.purchaseSucceededEvent += OnPurchaseSucceededEvent;
		OpenIABEventManager.purchaseFailedEvent += OnPurchaseFailedEvent;
		
		OpenIABEventManager.consumePurchaseSucceededEvent += OnConsumeSucceededEvent;
		OpenIABEventManager.consumePurchaseFailedEvent += OnConsumeFailedEvent;

		// Set an options
		var options = new Options();
		options.verifyMode = OptionsVerifyMode.VERIFY_ONLY_KNOWN;
		// Restricts OpenIAB to the Google Play store.
		options.availableStoreNames = new[] { OpenIAB_Android.STORE_GOOGLE };
		options.storeSearchStrategy = SearchStrategy.INSTALLER_THEN_BEST_FIT;
		// Transmit keys to receive key-protected purchases.
		options.storeKeys.Add(OpenIAB_Android.STORE_GOOGLE, "YOUR_GOOGLE_PLAY_PUBLIC_KEY");

		// Initialize OpenIAB
        OpenIAB.enableDebugLogging(true);
		OpenIAB.init(options);
	}

	void OnBillingSupportedEvent()
	{
		LogMessage("OnBillingSupportedEvent ");
		// Runs only after billing is confirmed, and its success handler consumes anything the
		// query reports as owned.
		OpenIAB.queryInventory(new[] {
			COINS_10000,
			COINS_45000,
			COINS_120000,
			COINS_300000,
			COINS_650000,

			LIVES_50,
			LIVES_120,
			LIVES_300,
			LIVES_700,

			LIVES_COINS_30,
			LIVES_COINS_100,
			LIVES_COINS_500,
			LIVES_COINS_1000
		});
	}

    void OnBillingNotSupportedEvent(string item)
    {
		LogMessage("OnBilling, NOT!!! SupportedEvent " + item + ", \n");
	}
	
	void OnQueryInventorySucceededEvent(Inventory inventory)
	{
		LogMessage("OnQueryInventorySucceededEvent ");
		
		// Owned purchases that were never consumed get consumed here, so their rewards are granted
		// through OnConsumeSucceededEvent.
		foreach (Purchase purch in inventory.GetAllPurchases())
		{
			LogMessage("List item to consume  "+purch+", \n");
			
			OpenIAB.consumeProduct(purch);
		}
	}
	
	void OnQueryInventoryFailedEvent(string item)
	{
		LogMessage(" OnQueryInventoryFailedEvent " + item + ", \n ");
	}
	
	
	void OnPurchaseSucceededEvent(Purchase purchase)
	{
		// Nothing is granted at this point, so rewards depend on the consume succeeding.
		OpenIAB.consumeProduct(purchase);
		
		LogMessage(" OnPurchaseSucceededEvent, consume me " + purchase.Sku + " \n");
	}

	void OnPurchaseFailedEvent(int val,string val2)
	{
		LogMessage(" OnPurchaseFailedEvent " + val + " val2 " + val2 + " \n");
	}

	void OnConsumeSucceededEvent(Purchase purchase)
	{
		LogMessage("OnConsumeSucceededEvent: ");
		// A SKU not known to StoreController yields null and is only logged, with no reward.
		StoreItem sItem = StoreController.Instance.getStoreItem(purchase.Sku);
		if(sItem != null){
			// The pack kind comes from the item's type text. A type with both "taxi_lives" and
			// "taxi_coins" is a combined pack, one with only "taxi_lives" adds lives, and anything
			// else adds coins.
			if(sItem.type.Contains("taxi_lives"))
			{
				if(sItem.type.Contains("taxi_coins"))
				{
					LogMessage("OnConsumeSucceededEvent: pack " +GameManager.Instance.Lives + "  sItem.amount " + sItem.amount);
					GameManager.Instance.Lives += sItem.amount;
					// A combined pack's coin bonus is chosen by its lives amount. For example, 30
					// lives adds 30000 coins, and an amount other than 30, 100, 500 or 1000 adds
					// no coins.
					if(sItem.amount == 30)
						GameManager.Instance.TotalMoney += 30000;
					else if(sItem.amount == 100)
						GameManager.Instance.TotalMoney += 100000;
					else if(sItem.amount == 500)
						GameManager.Instance.TotalMoney += 500000;
					else if(sItem.amount == 1000)
						GameManager.Instance.TotalMoney += 1000000;
				}else{
					GameManager.Instance.Lives  += sItem.amount;
					LogMessage(" OnConsumeSucceededEvent: lives " +GameManager.Instance.Lives + " sItem.amount " + sItem.amount);
				}
			}else{
				// Going through the TotalMoney setter saves the game file right away, while Lives
				// changes are not saved here.
				GameManager.Instance.TotalMoney += sItem.amount;
				LogMessage(" OnConsumeSucceededEvent money added total " +GameManager.Instance.TotalMoney + " sItem.amount " + sItem.amount);
			}
			// Refreshes the store listing after the balances change.
			StoreController.Instance.updateItemList();
			sItem = null;
		}else{
			LogMessage(" OnConsumeSucceededEvent unknown sku" + purchase.Sku);
		}
	}
	
	void OnConsumeFailedEvent(string item)
	{
		LogMessage(" OnConsumeFailedEvent");
	}
	
	
	void LogMessage(string message)
	{
		Debug.Log(message);
	}

	void OnDestroy()
	{
		OpenIABEventManager.billingSupportedEvent -= OnBillingSupportedEvent;
		OpenIABEventManager.billingNotSupportedEvent -= OnBillingNotSupportedEvent;
		OpenIABEventManager.queryInventorySucceededEvent -= OnQueryInventorySucceededEvent;
		OpenIABEventManager.queryInventoryFailedEvent -= OnQueryInventoryFailedEvent;
		OpenIABEventManager.purchaseSucceededEvent -= OnPurchaseSucceededEvent;
		OpenIABEventManager.purchaseFailedEvent -= OnPurchaseFailedEvent;
		
		OpenIABEventManager.consumePurchaseSucceededEvent -= OnConsumeSucceededEvent;
		OpenIABEventManager.consumePurchaseFailedEvent -= OnConsumeFailedEvent;
		
	}
}
