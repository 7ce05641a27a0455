/*
 * Connects an Android ad plugin to Unity for testing on a device. OnEnable subscribes one handler
 * to each static event on InMobiAndroidManager, and OnDisable removes the same twelve handlers.
 * Start initialises the plugin with _appId and turns on debug logging, and OnGUI draws buttons
 * that request two banner sizes or an interstitial. Every callback reports through LogMessage, and
 * a loaded interstitial is shown straight from its callback, so the button only starts the load.
 */
using UnityEngine;
using System.Collections.Generic;
using Prime31;
using UnityEngine.UI;


public class InMobiController : MonoBehaviour {

    public GameObject logPanel;
    public Text debugText;

    string _appId = "YOUR_INMOBI_APP_ID";


    void OnEnable() {
        // The static events keep a reference to this component through each handler, so every +=
        // here needs its matching -= in OnDisable; without it, a disabled or destroyed controller
        // would keep receiving callbacks.
        InMobiAndroidManager.onDismissInterstitialScreenEvent += onDismissInterstitialScreenEvent;
        InMobiAndroidManager.onInterstitialFailedEvent += onInterstitialFailedEvent;
        InMobiAndroidManager.onInterstitialInteractionEvent += onInterstitialInteractionEvent;
        InMobiAndroidManager.onInterstitialLoadedEvent += onInterstitialLoadedEvent;
        InMobiAndroidManager.onLeaveApplicationEvent += onLeaveApplicationEvent;
        InMobiAndroidManager.onShowInterstitialScreenEvent += onShowInterstitialScreenEvent;
        InMobiAndroidManager.onBannerInteractionEvent += onBannerInteractionEvent;
        InMobiAndroidManager.onBannerRequestFailedEvent += onBannerRequestFailedEvent;
        InMobiAndroidManager.onBannerRequestSucceededEvent += onBannerRequestSucceededEvent;
        InMobiAndroidManager.onDismissBannerScreenEvent += onDismissBannerScreenEvent;
        InMobiAndroidManager.onShowBannerScreenEvent += onShowBannerScreenEvent;
        InMobiAndroidManager.onIncentCompletedEvent += onIncentCompletedEvent;
    }


    void OnDisable() {
        InMobiAndroidManager.onDismissInterstitialScreenEvent -= onDismissInterstitialScreenEvent;
        InMobiAndroidManager.onInterstitialFailedEvent -= onInterstitialFailedEvent;
        InMobiAndroidManager.onInterstitialInteractionEvent -= onInterstitialInteractionEvent;
        InMobiAndroidManager.onInterstitialLoadedEvent -= onInterstitialLoadedEvent;
        InMobiAndroidManager.onLeaveApplicationEvent -= onLeaveApplicationEvent;
        InMobiAndroidManager.onShowInterstitialScreenEvent -= onShowInterstitialScreenEvent;
        InMobiAndroidManager.onBannerInteractionEvent -= onBannerInteractionEvent;
        InMobiAndroidManager.onBannerRequestFailedEvent -= onBannerRequestFailedEvent;
        InMobiAndroidManager.onBannerRequestSucceededEvent -= onBannerRequestSucceededEvent;
        InMobiAndroidManager.onDismissBannerScreenEvent -= onDismissBannerScreenEvent;
        InMobiAndroidManager.onShowBannerScreenEvent -= onShowBannerScreenEvent;
        InMobiAndroidManager.onIncentCompletedEvent -= onIncentCompletedEvent;
    }
    
	// Use this for initialization
	void Start () {
        LogMessage("InMobiController for device "+SystemInfo.deviceUniqueIdentifier);
        
        // Unity runs OnEnable before Start, so the handlers are already attached when init runs
        // and can catch any events it raises.
        InMobiAndroid.init(_appId, null);
        InMobiAndroid.getInterstitialState();

        InMobiAndroid.setLogLevel(InMobiLogLevel.Debug);
    }
    private void OnGUI() {
        // GUI.Button returns true only on the frame of the click, so each click sends one request;
        // the buttons are 60 pixels apart at fixed screen coordinates.
        if (GUI.Button(new Rect(10, 500, 200, 50), "Create Banner (320x50)")) {
            InMobiAndroid.createBanner(InMobiAdPosition.BottomCenter, _appId, InMobiAdSize.Banner, 20);
        }

        if (GUI.Button(new Rect(10, 560, 200, 50), "Create Banner (728x90)")) {
            InMobiAndroid.createBanner(InMobiAdPosition.BottomRight, _appId, InMobiAdSize.Leaderboard, 20);
        }

        if (GUI.Button(new Rect(10, 620, 200, 50), "show full screen banner")) {
                // This only requests the ad; the ad is shown once onInterstitialLoadedEvent fires.
                InMobiAndroid.loadInterstitial(_appId);
        }
    }

    #region InMobiAndroidManager receiver methods

    void onDismissInterstitialScreenEvent() {
        LogMessage("onDismissInterstitialScreenEvent");
    }

    void onInterstitialFailedEvent(IMErrorCode error) {
        LogMessage("onInterstitialFailedEvent: " + error);
    }

    void onInterstitialInteractionEvent(Dictionary<string, object> data) {
        LogMessage("onInterstitialInteractionEvent");
        Utils.logObject(data);
    }

    void onInterstitialLoadedEvent() {
        LogMessage("onInterstitialLoadedEvent");
        // Showing here means every successful load is displayed at once, with no separate "show"
        // step.
        InMobiAndroid.showInterstitial();
    }
    
    void onLeaveApplicationEvent() {
        LogMessage("onLeaveApplicationEvent");
    }
            
    void onShowInterstitialScreenEvent() {
        LogMessage("onShowInterstitialScreenEvent");
    }


    void onIncentCompletedEvent(Dictionary<string, object> data) {
        LogMessage("onIncentCompletedEvent");
        Utils.logObject(data);
    }

    void onBannerInteractionEvent(Dictionary<string, object> data) {
        LogMessage("onBannerInteractionEvent");
        Utils.logObject(data);
    }

    void onBannerRequestFailedEvent(IMErrorCode error) {
        LogMessage("onBannerRequestFailedEvent: " + error);
    }

    void onBannerRequestSucceededEvent() {
        LogMessage("onBannerRequestSucceededEvent");
    }

    void onDismissBannerScreenEvent() {
        LogMessage("onDismissBannerScreenEvent");
    }

    void onShowBannerScreenEvent() {
        LogMessage("onShowBannerScreenEvent");
    }

    #endregion
    /// <summary>
    /// logPanel is activated on every message and is used without a null check, so it must be
    /// assigned. debugText is checked first, so text is only appended while that component is
    /// assigned and active; messages logged while it is inactive go only to the Unity console.
    /// </summary>
    void LogMessage(string message) {
        Debug.Log(message);
        logPanel.SetActive(true);

        if (debugText && debugText.IsActive()) {
            debugText.text += " " + message + "\n";
        }
    }
}
