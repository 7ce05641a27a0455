// Stand-in for the OpenIAB billing plugin (namespace OnePF, OpenIABEventManager). It answers unpaid:
// billing is supported, the inventory holds no purchase, a purchase the player starts fails, and a
// purchase is reported only when a test calls ReportPurchase. Each answer comes on a later frame,
// as the plugin's do.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace OnePF
{
	public enum OptionsVerifyMode { VERIFY_EVERYTHING, VERIFY_SKIP, VERIFY_ONLY_KNOWN }

	public enum SearchStrategy { INSTALLER, BEST_FIT, INSTALLER_THEN_BEST_FIT }

	public class Options
	{
		public OptionsVerifyMode verifyMode;
		public string[] availableStoreNames;
		public SearchStrategy storeSearchStrategy;
		public Dictionary<string, string> storeKeys = new Dictionary<string, string>();
	}

	public static class OpenIAB_Android
	{
		public const string STORE_GOOGLE = "com.google.play";
	}

	public class Purchase
	{
		public string Sku { get; private set; }

		public Purchase(string sku) { Sku = sku; }

		public override string ToString() { return "[Purchase " + Sku + "]"; }
	}

	public class Inventory
	{
		readonly List<Purchase> purchases = new List<Purchase>();

		public List<Purchase> GetAllPurchases() { return purchases; }
	}

	public static class OpenIAB
	{
		public static void enableDebugLogging(bool enabled) { }

		public static void init(Options options) { OpenIABEventManager.Raise(() => OpenIABEventManager.billingSupportedEvent); }

		public static void queryInventory(string[] skus)
		{
			Inventory inventory = new Inventory();
			OpenIABEventManager.Raise(() => OpenIABEventManager.queryInventorySucceededEvent, inventory);
		}

		/// <summary>Never paid: answered through purchaseFailedEvent.</summary>
		public static void purchaseProduct(string sku)
		{
			Engine.Later(() =>
			{
				if (OpenIABEventManager.purchaseFailedEvent != null)
					OpenIABEventManager.purchaseFailedEvent(1, "no payment for " + sku);
			});
		}

		public static void consumeProduct(Purchase purchase)
		{
			OpenIABEventManager.Raise(() => OpenIABEventManager.consumePurchaseSucceededEvent, purchase);
		}
	}
}

public class OpenIABEventManager : MonoBehaviour
{
	public static OpenIABEventManager Instance;

	public static Action billingSupportedEvent;
	public static Action<string> billingNotSupportedEvent;
	public static Action<OnePF.Inventory> queryInventorySucceededEvent;
	public static Action<string> queryInventoryFailedEvent;
	public static Action<OnePF.Purchase> purchaseSucceededEvent;
	public static Action<int, string> purchaseFailedEvent;
	public static Action<OnePF.Purchase> consumePurchaseSucceededEvent;
	public static Action<string> consumePurchaseFailedEvent;

	void Awake()
	{
		Instance = this;
		DontDestroyOnLoad(this);
	}

	/// <summary>For tests only: the store reports that the player bought sku.</summary>
	public static void ReportPurchase(string sku)
	{
		Raise(() => purchaseSucceededEvent, new OnePF.Purchase(sku));
	}

	internal static void Raise(Func<Action> handlers)
	{
		Engine.Later(() => { Action a = handlers(); if (a != null) a(); });
	}

	internal static void Raise<T>(Func<Action<T>> handlers, T value)
	{
		Engine.Later(() => { Action<T> a = handlers(); if (a != null) a(value); });
	}
}
