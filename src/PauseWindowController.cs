using UnityEngine;

public class PauseWindowController : MonoBehaviour, IGuiWindow {

	private bool opened = false;

	public string Param {
		set { }
	}

	public void open() {
		opened = true;
	}

	public void close() {
		opened = false;
	}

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
