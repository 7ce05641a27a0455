/*
 * Keeps a lazily created singleton catalogue of the in-app packs, one StoreItem per SKU constant
 * of InAppController, built once in the constructor. Callers look items up by SKU or take them as
 * a list; updateItemList raises StoreItemUpdatedEvent for each item, then refreshes every header.
 */
using System.Collections.Generic;

/// <summary>
/// The in-app packs, keyed by SKU. amount is the coins of a coin pack and the lives of a lives or
/// coins and lives pack, as InAppController credits them.
/// </summary>
public class StoreController : IStoreController {

	private static StoreController instance;

	private Dictionary<string, StoreItem> storeItems;

	public event StoreItemRenderer.StoreItemUpdated StoreItemUpdatedEvent;

	public static StoreController Instance {
		get {
			if (instance == null) {
				instance = new StoreController();
			}
			
			return instance;
		}
	}

	public StoreController()
	{
		storeItems = new Dictionary<string, StoreItem>();

		addItem(InAppController.COINS_10000, "10000 coins", 10000);
		addItem(InAppController.COINS_45000, "45000 coins", 45000);
		addItem(InAppController.COINS_120000, "120000 coins", 120000);
		addItem(InAppController.COINS_300000, "300000 coins", 300000);
		addItem(InAppController.COINS_650000, "650000 coins", 650000);

		addItem(InAppController.LIVES_50, "50 lives", 50);
		addItem(InAppController.LIVES_120, "120 lives", 120);
		addItem(InAppController.LIVES_300, "300 lives", 300);
		addItem(InAppController.LIVES_700, "700 lives", 700);

		addItem(InAppController.LIVES_COINS_30, "30000 coins and 30 lives", 30);
		addItem(InAppController.LIVES_COINS_100, "100000 coins and 100 lives", 100);
		addItem(InAppController.LIVES_COINS_500, "500000 coins and 500 lives", 500);
		addItem(InAppController.LIVES_COINS_1000, "1000000 coins and 1000 lives", 1000);
	}

	private void addItem(string sku, string title, int amount)
	{
		StoreItem item = new StoreItem();
		item.type = sku;
		item.title = title;
		item.amount = amount;
		// Dictionary.Add throws on a repeated key, so two SKU constants with the same value would
		// make the constructor, and with it Instance, throw.
		storeItems.Add(sku, item);
	}

	public StoreItem getStoreItem(string sku)
	{
		StoreItem item;
		// An unknown SKU leaves item null, which is returned instead of throwing.
		storeItems.TryGetValue(sku, out item);
		return item;
	}

	public List<StoreItem> getStoreItems()
	{
		// A fresh list each call, but the StoreItem objects in it are the catalogue's own.
		return new List<StoreItem>(storeItems.Values);
	}

	public void updateItemList()
	{
		foreach (var item in storeItems.Values)
		{
			if (StoreItemUpdatedEvent != null)
			{
				StoreItemUpdatedEvent(item);
			}
		}
		GlobalEventManager.updateAllHeders();
	}
}
