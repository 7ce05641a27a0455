using UnityEngine;
using OnePF;

/// <summary>
/// The store: one buy button per pack of StoreController; a buy asks the billing plugin for that
/// SKU, and InAppController credits the pack once the plugin reports its purchase.
/// </summary>
public class StoreWindowController : GuiWindow {

	void OnGUI() {
		if (!opened) return;

		LocaleManager locale = LocaleManager.Instance;
		int row = 0;
		foreach (StoreItem item in StoreController.Instance.getStoreItems()) {
			if (GUI.Button(new Rect(40, 20 + row++ * 50, 600, 45), locale.getTranslate("buy") + " " + item.title, FontHelper.Instance.Style)) {
				OpenIAB.purchaseProduct(item.type);
			}
		}

		if (GUI.Button(new Rect(1000, 640, 200, 60), locale.getTranslate("back"), FontHelper.Instance.Style)) {
			WindowManager.Instance.openWindow("MainMenuWindowController");
		}
	}
}
