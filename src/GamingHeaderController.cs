/*
 * Draws the run's header every frame unless in menu state. Score, distance and coins are read
 * fresh each frame, but lives come from a cached value. That value is refreshed on enable and
 * whenever GlobalEventManager.updateHeader fires. A Pause button appears only while playing and
 * not locked.
 */
using UnityEngine;

/// <summary>
/// The header of a run: score, distance, coins, lives and, while the run is playing, "Pause".
/// Lives are refreshed on GlobalEventManager.updateHeader.
/// </summary>
public class GamingHeaderController : MonoBehaviour {

	/// <summary>
	/// Cached, so a change to Lives shows only after an updateHeader event.
	/// </summary>
	private int lives;

	/// <summary>
	/// The refresh right after subscribing fills lives before the first OnGUI.
	/// </summary>
	void OnEnable() {
		GlobalEventManager.updateHeader += updateHeader;
		updateHeader();
	}

	/// <summary>
	/// Unsubscribing stops a disabled header from receiving updates.
	/// </summary>
	void OnDisable() {
		GlobalEventManager.updateHeader -= updateHeader;
	}

	void updateHeader() {
		lives = GameManager.Instance.Lives;
	}

	void OnGUI() {
		if (GameManager.Instance.IsMenuState) return;

		LocaleManager locale = LocaleManager.Instance;
		GUI.Label(new Rect(20, 10, 300, 60), locale.getTranslate("score") + ": " + GameManager.Instance.CurrentScore, FontHelper.Instance.Style);
		GUI.Label(new Rect(320, 10, 300, 60), locale.getTranslate("distance") + ": " + (int)GameManager.Instance.distance, FontHelper.Instance.Style);
		GUI.Label(new Rect(620, 10, 300, 60), locale.getTranslate("coins") + ": " + GameManager.Instance.CurrentMoney, FontHelper.Instance.Style);
		GUI.Label(new Rect(920, 10, 200, 60), locale.getTranslate("lives") + ": " + lives, FontHelper.Instance.Style);

		if (!GameManager.Instance.IsLockGamingHeader && GameManager.Instance.IsPlaying && GUI.Button(new Rect(1140, 10, 120, 60), locale.getTranslate("pause"), FontHelper.Instance.Style)) {
			GameManager.Instance.prePauseGame();
		}
	}
}
