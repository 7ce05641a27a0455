/*
 * Draws the main menu while open: stats, up to three missions of the current level, and buttons.
 * Play closes the menu, leaves menu state and unlocks the gaming header, so the header's Pause
 * button can show. The garage and store buttons switch windows by class name. The sound button
 * toggles through AudioController.
 */
using UnityEngine;

/// <summary>
/// The main menu: high score, coins, lives, the level's missions, "Play", the garage, the
/// store, the leaderboard, free coins and the sound.
/// </summary>
public class MainMenuWindowController : GuiWindow {

	void OnGUI() {
		if (!opened) return;

		LocaleManager locale = LocaleManager.Instance;
		GUI.Label(new Rect(40, 20, 600, 60), locale.getTranslate("high_score") + ": " + GameManager.Instance.highScore, FontHelper.Instance.Style);
		GUI.Label(new Rect(40, 80, 600, 60), locale.getTranslate("coins") + ": " + GameManager.Instance.TotalMoney, FontHelper.Instance.Style);
		GUI.Label(new Rect(40, 140, 600, 60), locale.getTranslate("lives") + ": " + GameManager.Instance.Lives, FontHelper.Instance.Style);
		// The level shown is ScoreCoefficient.
		GUI.Label(new Rect(40, 200, 600, 60), locale.getTranslate("level") + ": " + GameManager.Instance.ScoreCoefficient, FontHelper.Instance.Style);

		// A slot with no mission comes back null and is skipped. Value is cut to an int, so 2.7 of
		// 5 shows as 2/5.
		for (int i = 0; i < 3; i++) {
			StatItem mission = StatisticsManager.Instance.getItemInCurrentLevel(i);
			if (mission != null) {
				GUI.Label(new Rect(40, 260 + i * 60, 1000, 60), mission.GetTranslate(locale.currentLanguage) + ": " + (int)mission.Value + "/" + mission.goalValue, FontHelper.Instance.Style);
			}
		}

		if (GUI.Button(new Rect(540, 500, 200, 80), locale.getTranslate("play"), FontHelper.Instance.Style)) {
			close();
			GameManager.Instance.IsMenuState = false;
			GameManager.Instance.IsLockGamingHeader = false;
			// The tutorial advances only when tutorialState is set and a tutorial controller
			// exists.
			if (GameManager.Instance.tutorialState && TutotialControler.Instance != null) {
				TutotialControler.Instance.nextStep();
			}
		}
		if (GUI.Button(new Rect(1000, 20, 240, 80), locale.getTranslate("garage"), FontHelper.Instance.Style)) {
			WindowManager.Instance.openWindow("GarageController");
		}
		if (GUI.Button(new Rect(1000, 120, 240, 80), locale.getTranslate("store"), FontHelper.Instance.Style)) {
			WindowManager.Instance.openWindow("StoreWindowController");
		}
		if (GUI.Button(new Rect(1000, 220, 240, 80), locale.getTranslate("leaderboard"), FontHelper.Instance.Style)) {
			GamingCenterManager.Instance.showBoard();
		}
		if (GUI.Button(new Rect(1000, 320, 240, 80), locale.getTranslate("free_coins"), FontHelper.Instance.Style)) {
			TapjoyController.Instance.showOffers();
		}
		// The label names the action: while muted the button reads sound_on and unmutes.
		if (GUI.Button(new Rect(1000, 420, 240, 80), locale.getTranslate(GameManager.Instance.isMute ? "sound_on" : "sound_off"), FontHelper.Instance.Style)) {
			if (GameManager.Instance.isMute) {
				AudioController.Instance.UnMute();
			} else {
				AudioController.Instance.Mute();
			}
		}
	}
}
