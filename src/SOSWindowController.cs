/*
 * Shows the crash offer while the window is open: a message chosen by Param, the current save cost
 * in lives, and two buttons. Save me spends lives through GameManager and resumes the taxi; No
 * ends the run, returns to the main menu and resets the level.
 */
using UnityEngine;

/// <summary>
/// After a crash: save the run with lives, or give up. Param is "building" or "nonBuilding".
/// </summary>
public class SOSWindowController : GuiWindow {

	private string param;

	public override string Param {
		set { param = value; }
	}

	void OnGUI() {
		if (!opened) return;

		LocaleManager locale = LocaleManager.Instance;
		GUI.Label(new Rect(340, 150, 800, 80), locale.getTranslate(param == "building" ? "sos_building" : "sos_non_building"), FontHelper.Instance.Style);
		GUI.Label(new Rect(540, 250, 400, 80), GameManager.Instance.CurrentSaveCost + " " + locale.getTranslate("lives"), FontHelper.Instance.Style);

		if (GUI.Button(new Rect(540, 340, 200, 80), locale.getTranslate("save_me"), FontHelper.Instance.Style)) {
			saveMe();
		}
		if (GUI.Button(new Rect(540, 460, 200, 80), locale.getTranslate("no"), FontHelper.Instance.Style)) {
			close();
			GameManager.Instance.finishGame();
			GameManager.Instance.returnToMainMenu();
			GameManager.Instance.resetLevel();
		}
	}

	private void saveMe() {
		// When the lives cannot be spent, the window stays open and only a notification appears.
		if (!GameManager.Instance.saveMeWithLifes()) {
			NotificationManager.Instance.showNotification(LocaleManager.Instance.getTranslate("not_enough_lives"), null);
			return;
		}
		close();
		GameManager.Instance.isPreLoseGame = false;
		// Any Param other than "building" resumes without skipping a building.
		if (param == "building") {
			InfinityObjectManager.Instance.skipOneBuilding();
		}
		TaxiController.Instance.SaveMe();
		TaxiController.Instance.StopMoving(false);
		GlobalEventManager.updateAllHeders();
	}
}
