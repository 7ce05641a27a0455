/*
 * Singleton that connects to Tapjoy on Android and preloads an ad event for the main menu, showing
 * the first ready content as a full-screen ad during startup. Every path that gives up on an ad
 * goes through continueGameLoading, which leaves the splash screen. Awake subscribes all plugin
 * handlers and OnDisable removes them; Start then either skips Tapjoy (on non-Android, or at
 * Android API level 21) or requests the connection. Once connected, loadAd sends the event and
 * ContentIsReady shows the first ready content, while later scene loads show or reload it. Earned
 * currency goes into GameManager's money.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class TapjoyController : MonoBehaviour, ITapjoyEvent {

    // Singelton reference
    public static TapjoyController Instance;

    public GameObject debugTextCont;

    public GameObject debugPanel;

    /// <summary>
    /// True when ContentIsReady found loaded content that has not been shown yet. loadAd, the
    /// first-show path and HandleViewClosed clear it.
    /// </summary>
    private bool _contentIsReady;

    /// <summary>
    /// True from loadAd's Send until content is ready, the video ad fails or the send fails;
    /// OnLevelWasLoaded starts a new preload only while it is false.
    /// </summary>
    private bool loadingState;

    /// <summary>
    /// Set when the startup ad is about to be shown; from then on, OnApplicationPause stops
    /// forwarding pause and resume to the plugin.
    /// </summary>
    private bool shouldTransition;

    /// <summary>
    /// Key in the connect flags that turns on plugin logging on Android.
    /// </summary>
    private static string ENABLE_LOGGING_ANDROID = "enable_logging";

    /// <summary>
    /// The current ad event. ContentIsReady and showContent dereference it, so loadAd must have set
    /// it first; HandleViewClosed clears it.
    /// </summary>
    private TapjoyEvent diectPlayEvent;

    private TapjoyEvent interstitialEvent;

    /// <summary>
    /// Set only by HandleTapjoyConnectSuccess; every call that needs the plugin connection checks
    /// it first.
    /// </summary>
    private bool connected;

    /// <summary>
    /// Lets only the first ready content be shown automatically; later ready content waits for
    /// OnLevelWasLoaded.
    /// </summary>
    private bool mustShowFullScreenAdd = true;

    void Start ()
    {
        Dictionary<string, object> connectFlags = new Dictionary<string, object> ();

        if (Application.platform == RuntimePlatform.Android) {
            string sysInfo = SystemInfo.operatingSystem;

            // Takes the two characters after "API-" in the OS string; for example, "... API-21
            // ..." gives "21". If those characters are not digits, Convert.ToInt32 throws a
            // FormatException.
            int startIndex = sysInfo.IndexOf ("API-");
            string apiId = sysInfo.Substring (startIndex + 4, 2);

            print ("operation system: " + SystemInfo.operatingSystem + " OSID " + apiId);
            // At API level 21, Tapjoy is skipped entirely and loading continues at once.
            if (System.Convert.ToInt32 (apiId) == 21) {
                continueGameLoading ();
                return;
            }

            connectFlags.Add(ENABLE_LOGGING_ANDROID, true);


            LogMessage ("request to connect");
            TapjoyPlugin.RequestTapjoyConnect ("YOUR_TAPJOY_APP_ID", "YOUR_TAPJOY_SECRET_KEY", connectFlags);
        } else {
            continueGameLoading ();
        }
    }

    /// <summary>
    /// Awake runs before Start, so the handlers are attached before the connect request can call
    /// back. DontDestroyOnLoad keeps this object alive, so OnLevelWasLoaded sees every later scene.
    /// </summary>
    void Awake ()
    {
        if (Instance == null) {
            Instance = this;
            DontDestroyOnLoad (this);
        } else {
            Debug.LogError ("try to call TapjoyController twise");
        }

        LogMessage ("C#: Awaking and adding Tapjoy Events");
        TapjoyPlugin.connectCallSucceeded += HandleTapjoyConnectSuccess;
        TapjoyPlugin.connectCallFailed += HandleTapjoyConnectFailed;

        TapjoyPlugin.getTapPointsSucceeded += HandleGetTapPointsSucceeded;
        TapjoyPlugin.getTapPointsFailed += HandleGetTapPointsFailed;

        TapjoyPlugin.spendTapPointsSucceeded += HandleSpendTapPointsSucceeded;
        TapjoyPlugin.spendTapPointsFailed += HandleSpendTapPointsFailed;

        TapjoyPlugin.awardTapPointsSucceeded += HandleAwardTapPointsSucceeded;
        TapjoyPlugin.awardTapPointsFailed += HandleAwardTapPointsFailed;

        TapjoyPlugin.tapPointsEarned += HandleTapPointsEarned;
        TapjoyPlugin.videoAdStarted += HandleVideoAdStarted;
        TapjoyPlugin.videoAdFailed += HandleVideoAdFailed;
        TapjoyPlugin.videoAdCompleted += HandleVideoAdCompleted;

        TapjoyPlugin.viewOpened += HandleViewOpened;
        TapjoyPlugin.viewClosed += HandleViewClosed;

        TapjoyPlugin.showOffersFailed += HandleShowOffersFailed;
    }

    /// <summary>
    /// Forwards pause and resume only while connected and before shouldTransition is set.
    /// </summary>
    void OnApplicationPause (bool pause)
    {
        if (!connected) {
            return;
        }
        if (!shouldTransition) {
            // Notify Tapjoy of resuming events when transition is done

            if (pause) {
                TapjoyPlugin.AppPause ();
            } else {
                TapjoyPlugin.AppResume ();
            }
        }
        
    }

    /// <summary>
    /// Removes exactly the handlers Awake added, so the static plugin events stop calling into this
    /// disabled or destroyed component.
    /// </summary>
    void OnDisable ()
    {
        LogMessage ("C#: Disabling and removing Tapjoy Events");
        TapjoyPlugin.connectCallSucceeded -= HandleTapjoyConnectSuccess;
        TapjoyPlugin.connectCallFailed -= HandleTapjoyConnectFailed;
        
        TapjoyPlugin.getTapPointsSucceeded -= HandleGetTapPointsSucceeded;
        TapjoyPlugin.getTapPointsFailed -= HandleGetTapPointsFailed;
        
        TapjoyPlugin.spendTapPointsSucceeded -= HandleSpendTapPointsSucceeded;
        TapjoyPlugin.spendTapPointsFailed -= HandleSpendTapPointsFailed;
        
        TapjoyPlugin.awardTapPointsSucceeded -= HandleAwardTapPointsSucceeded;
        TapjoyPlugin.awardTapPointsFailed -= HandleAwardTapPointsFailed;
        
        TapjoyPlugin.tapPointsEarned -= HandleTapPointsEarned;
        TapjoyPlugin.videoAdStarted -= HandleVideoAdStarted;
        TapjoyPlugin.videoAdFailed -= HandleVideoAdFailed;
        TapjoyPlugin.videoAdCompleted -= HandleVideoAdCompleted;

        TapjoyPlugin.viewOpened -= HandleViewOpened;
        TapjoyPlugin.viewClosed -= HandleViewClosed;

        TapjoyPlugin.showOffersFailed -= HandleShowOffersFailed;
    }
    
    /// <summary>
    /// A successful connection starts the ad preload and a points balance request.
    /// </summary>
    public void HandleTapjoyConnectSuccess ()
    {
        LogMessage ("C#: HandleTapjoyConnectSuccess");
        connected = true;

        loadAd ();
        updateTapjoyPoints ();
    }

    /// <summary>
    /// Unity calls this after each scene load. Only GameScene in menu state acts: ready content is
    /// shown, and an idle state starts a new preload. Any other case, other scenes included, just
    /// logs.
    /// </summary>
    public void OnLevelWasLoaded ()
    {
        if (!connected) {
            return;
        }
        if (_contentIsReady && Application.loadedLevelName == "GameScene" && GameManager.Instance.IsMenuState) {
            StartCoroutine (showContent ());
        } else if (!loadingState && Application.loadedLevelName == "GameScene" && GameManager.Instance.IsMenuState) {

            LogMessage ("OnLevelWasLoaded new loading try to reload");
            loadAd ();
        } else {
            LogMessage ("loading in process");
        }
    }

    private void loadAd ()
    {
        if (!connected) {
            return;
        }
        // An empty ad type means no ad this time, so loading continues without Tapjoy.
        string adType = GameManager.Instance.MainMenuAdType ();
        if (adType == string.Empty) {
            continueGameLoading ();
            return;
        }
        diectPlayEvent = new TapjoyEvent (adType, this);
        diectPlayEvent.EnablePreload (true);
        diectPlayEvent.Send ();
        // Marks a load in flight with no content ready; ContentIsReady or a failure handler
        // changes these again.
        loadingState = true;
        _contentIsReady = false;
    }

    public void showOffers ()
    {
        if (!connected) {
            return;
        }
        TapjoyPlugin.ShowOffers ();
    }

    public void updateTapjoyPoints ()
    {
        if (!connected) {
            return;
        }
        TapjoyPlugin.GetTapPoints();
    }

    /// <summary>
    /// Failure still lets the game leave the splash screen. connected stays false, so later ad and
    /// points calls return early.
    /// </summary>
    public void HandleTapjoyConnectFailed ()
    {

        continueGameLoading ();
        LogMessage ("C#: HandleTapjoyConnectFailed");
    }
    
    private void HandleGetTapPointsSucceeded (int points)
    {
        LogMessage ("HandleGetTapPointsSucceeded Total TapPoints: " + TapjoyPlugin.QueryTapPoints ());
    }
    
    public void HandleGetTapPointsFailed ()
    {
        LogMessage ("C#: HandleGetTapPointsFailed");
    }
    
    public void HandleSpendTapPointsSucceeded (int points)
    {
        LogMessage ("HandleSpendTapPointsSucceeded, Total TapPoints: " + TapjoyPlugin.QueryTapPoints ());
    }
    
    public void HandleSpendTapPointsFailed ()
    {
        LogMessage ("C#: HandleSpendTapPointsFailed");
    }
    
    public void HandleAwardTapPointsSucceeded ()
    {
        LogMessage ("HandleAwardTapPointsSucceeded, Total TapPoints: " + TapjoyPlugin.QueryTapPoints ());
    }
    
    public void HandleAwardTapPointsFailed ()
    {
        LogMessage ("C#: HandleAwardTapPointsFailed");
    }
    
    public void HandleTapPointsEarned (int points)
    {
        LogMessage ("Currency Earned: " + points);
        
        // Earned points go straight into the player's money before the header displays refresh and
        // the plugin's default alert shows.
        GameManager.Instance.TotalMoney += points;

        GlobalEventManager.updateAllHeders ();
        TapjoyPlugin.ShowDefaultEarnedCurrencyAlert ();
    }
    
    public void HandleVideoAdStarted ()
    {
        LogMessage ("C#: HandleVideoAdStarted");
    }
    
    public void HandleVideoAdFailed ()
    {
        // Clearing loadingState lets the next GameScene load start a new preload.
        loadingState = false;
        LogMessage ("C#: HandleVideoAdFailed");
        
    }
    
    public void HandleVideoAdCompleted ()
    {
        LogMessage ("C#: HandleVideoAdCompleted");
    }
    
    public void HandleViewOpened (TapjoyViewType viewType)
    {
        LogMessage ("C#: HandleViewOpened");
    }
    
    /// <summary>
    /// After an ad closes, this restarts the music theme and drops the event so that loadAd builds
    /// a new one. It also tries the login if that has not been tried yet.
    /// </summary>
    public void HandleViewClosed (TapjoyViewType viewType)
    {
        LogMessage ("C#: HandleViewClosed");
        AudioController.Instance.PlayTheme ();
        diectPlayEvent = null;
        _contentIsReady = false;
        if (!GamingCenterManager.Instance.loginTryed) {
            GamingCenterManager.Instance.logIn ();
        }

    }

    public void HandleShowOffersFailed ()
    {
        LogMessage ("C#: HandleShowOffersFailed");
    }
    
    /* Tapjoy Event Methods */
    public void SendEventSucceeded (TapjoyEvent tapjoyEvent, bool contentIsAvailable)
    {

        // No content for the event means no startup ad, so loading continues; the send itself
        // still counts as succeeded.
        if (!contentIsAvailable) {
            continueGameLoading ();
        }

        
        LogMessage ("C#: SendEventSucceeded, contentIsAvailable: " + contentIsAvailable + " for event: " + tapjoyEvent.GetName ());
    }

    /// <summary>
    /// String overload outside ITapjoyEvent; it only logs its argument with a stack trace.
    /// </summary>
    public void ContentIsReady (string smthType)
    {
        Debug.Log ("ContentIsReady short: "+smthType + " stack "+StackTraceUtility.ExtractStackTrace ());
    }

    public void ContentIsReady (TapjoyEvent tapjoyEvent, int status)
    {
        LogMessage ("C#: ContentIsReady for event: " + tapjoyEvent.GetName () + " with status: " + status);
        // Content counts only when it is both available and ready. The first time, it is shown at
        // once after hiding the splash and setting shouldTransition, and _contentIsReady is
        // cleared again. Later ready content stays flagged for OnLevelWasLoaded to show.
        if (diectPlayEvent.IsContentAvailable ()) {
            if (diectPlayEvent.IsContentReady ()) {
                loadingState = false;
                _contentIsReady = true;
                if (mustShowFullScreenAdd)
                {
                    mustShowFullScreenAdd = false;
                    _contentIsReady = false;
                    WindowManager.Instance.hideSplashScreen();
                    shouldTransition = true;
                    
                    StartCoroutine (showContent ());
                    LogMessage("conten for video availible");
                }
                
            } else {
                LogMessage ("Direct play video not ready to show.");
            }
        } else {
            LogMessage ("No direct play video to show.");
        }
    }

    private IEnumerator showContent ()
    {
        LogMessage ("show content!! ");
        // Waits 0.05 s so that Show runs on a later frame rather than inside the callback that
        // started it.
        yield return new WaitForSeconds (0.05f);
        diectPlayEvent.Show ();
    }
    
    public void SendEventFailed (TapjoyEvent tapjoyEvent, string error)
    {
        LogMessage ("C#: SendEventFailed for event: " + tapjoyEvent.GetName () + " with error: " + error);
        // A failed send ends the startup wait, and clearing loadingState allows a later reload.
        continueGameLoading ();
        loadingState = false;
    }
    
    public void ContentDidAppear (TapjoyEvent tapjoyEvent)
    {
        LogMessage ("C#: ContentDidAppear for event: " + tapjoyEvent.GetName ());
    }
    
    public void ContentDidDisappear (TapjoyEvent tapjoyEvent)
    {
        // Fetches the balance again once the content has gone.
        TapjoyPlugin.GetTapPoints ();
        LogMessage ("C#: ContentDidDisappear for event: " + tapjoyEvent.GetName ());
        
    }

    public void DidRequestAction (TapjoyEvent tapjoyEvent, TapjoyEventRequest request)
    {
        LogMessage ("C#: DidRequestAction type:" + request.type + ", identifier:" + request.identifier + ", quantity:" + request.quantity);
        // Every requested action is logged and then marked completed, without being acted on.
        request.EventRequestCompleted ();
    }

    private void continueGameLoading ()
    {
        // Does nothing once GameManager.splashScreenShowed is true. Otherwise it hides the splash,
        // starts the theme and tries the login if it was not tried yet.
        if (!GameManager.Instance.splashScreenShowed)
        {
            WindowManager.Instance.hideSplashScreen();
            AudioController.Instance.PlayTheme();
            if (!GamingCenterManager.Instance.loginTryed)
            {
                GamingCenterManager.Instance.logIn();
            }
        }
    }


    private void LogMessage (string message)
    {
        Debug.Log (message);
    }
}
