/*
 * The pause menu. Resume unpauses, and Menu finishes the run, returns to the main menu, then
 * resets the level.
 */
using UnityEngine;

public class PauseWindowController : GuiWindow {

	void OnGUI() {
		if (!opened) return;

		LocaleManager locale = LocaleManager.Instance;
		GUI.Label(new Rect(540, 200, 400, 80), locale.getTranslate("paused"), FontHelper.Instance.Style);

		if (GUI.Button(new Rect(540, 320, 200, 80), locale.getTranslate("resume"), FontHelper.Instance.Style)) {
			close();
			GameManager.Instance.unPauseGame();
		}
		if (GUI.Button(new Rect(540, 440, 200, 80), locale.getTranslate("menu"), FontHelper.Instance.Style)) {
			close();
			GameManager.Instance.finishGame();
			GameManager.Instance.returnToMainMenu();
			GameManager.Instance.resetLevel();
		}
	}
}
