/*
 * Lists every garage item with its cost and held amount, plus buy and use buttons, while the
 * window is open. A purchase checks and deducts TotalMoney first. It then applies the item by type
 * substring, saves, and refreshes all headers. Selecting a held missile sets
 * InventoryManager.CurrentMissile to the item's type.
 */
using UnityEngine;

/// <summary>
/// The garage: the player's coins and one row per garage item, bought with TotalMoney. An upgrade
/// rises up to level 5, a "skip mission" item closes its mission, anything else is added to the
/// inventory; a held missile can be selected.
/// </summary>
public class GarageController : GuiWindow {

	public delegate void FrameClickHandler(IStoreItemRenderer item);

	private const int maxUpgradeLevel = 5;

	void OnGUI() {
		if (!opened) return;

		LocaleManager locale = LocaleManager.Instance;
		GUI.Label(new Rect(40, 20, 600, 60), locale.getTranslate("coins") + ": " + GameManager.Instance.TotalMoney, FontHelper.Instance.Style);

		int row = 0;
		foreach (StoreItem item in InventoryManager.Instance.getGarageItems()) {
			float y = 90 + row++ * 60;
			// Mission items show their description, everything else its title.
			string name = item.type.Contains("mission") ? item.description : item.title;
			GUI.Label(new Rect(40, y, 700, 60), name + ": " + item.cost + " " + locale.getTranslate("coins") + ", "
				+ locale.getTranslate("held") + " " + item.amountInInventory + (item.isSelected ? ", " + locale.getTranslate("selected") : ""), FontHelper.Instance.Style);

			// For upgrades, amountInInventory serves as the level, so at maxUpgradeLevel or above
			// no buy button is drawn.
			if (!(item.type.Contains("upgrade") && item.amountInInventory >= maxUpgradeLevel)
				&& GUI.Button(new Rect(760, y, 240, 50), locale.getTranslate("buy") + " " + name, FontHelper.Instance.Style)) {
				buy(item);
			}
			// The use button shows only for held missiles that aren't already selected.
			if (item.type.Contains("missile") && item.amountInInventory > 0 && !item.isSelected
				&& GUI.Button(new Rect(1020, y, 200, 50), locale.getTranslate("use") + " " + name, FontHelper.Instance.Style)) {
				InventoryManager.Instance.CurrentMissile = item.type;
			}
		}

		if (GUI.Button(new Rect(40, 640, 200, 60), locale.getTranslate("back"), FontHelper.Instance.Style)) {
			WindowManager.Instance.openWindow("MainMenuWindowController");
		}
	}

	/// <summary>
	/// "upgrade" is tested before "mission", so a type that contains both counts as an upgrade.
	/// Without enough coins nothing is deducted or saved.
	/// </summary>
	private void buy(StoreItem item) {
		if (GameManager.Instance.TotalMoney < item.cost) {
			NotificationManager.Instance.showNotification(LocaleManager.Instance.getTranslate("not_enough_coins"), item.icon);
			return;
		}
		GameManager.Instance.TotalMoney -= item.cost;
		if (item.type.Contains("upgrade")) {
			InventoryManager.Instance.updateUpgradeItem(item);
		} else if (item.type.Contains("mission")) {
			StatisticsManager.Instance.CloseMissionByMoney(item.amount);
		} else {
			InventoryManager.Instance.addToInventory(item);
		}
		GameManager.Instance.save();
		GlobalEventManager.updateAllHeders();
	}
}
