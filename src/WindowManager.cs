using UnityEngine;

/// <summary>
/// Opens the windows on its object by class name, one at a time. A splash shows until
/// hideSplashScreen, and the pause snapshot is drawn behind the pause window until HideSnapShot.
/// </summary>
public class WindowManager : MonoBehaviour {

	public static WindowManager Instance;

	private IGuiWindow[] windows;
	private IGuiWindow openedWindow;
	private bool snapshotShown = false;

	void Awake() {
		Instance = this;
		windows = GetComponents<IGuiWindow>();
	}

	void OnLevelWasLoaded() {
		if (GameManager.Instance.splashScreenShowed && GameManager.Instance.IsMenuState) {
			openWindow("MainMenuWindowController");
		}
	}

	public void openWindow(string name, string param = null) {
		if (openedWindow != null) {
			openedWindow.close();
			openedWindow = null;
		}
		foreach (IGuiWindow window in windows) {
			if (window.GetType().Name == name) {
				if (param != null) {
					window.Param = param;
				}
				window.open();
				openedWindow = window;
			}
		}
		if (GameManager.Instance.isPaused) {
			snapshotShown = true;
		}
	}

	public void hideSplashScreen() {
		GameManager.Instance.splashScreenShowed = true;
		openWindow("MainMenuWindowController");
	}

	public void HideSnapShot() {
		snapshotShown = false;
	}

	void OnGUI() {
		if (!GameManager.Instance.splashScreenShowed) {
			GUI.Label(new Rect(0, 0, Screen.width, Screen.height), LocaleManager.Instance.getTranslate("loading"), FontHelper.Instance.Style);
		}
		if (snapshotShown) {
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), GameManager.Instance.getSavedSnapshot().texture);
		}
	}
}
