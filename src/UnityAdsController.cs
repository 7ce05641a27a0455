/*
 * Initialises Unity Ads with precaching where the platform supports it, and activates the button
 * once an ad is ready. When asked, it shows an ad from the default placement with the game paused
 * and logs the result.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAdsController : MonoBehaviour {

    public GameObject button;

    void Awake()
    {
        if (Advertisement.isSupported)
        {
            Advertisement.allowPrecache = true;
            Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", true);
        } else
        {
            Debug.Log("Platform not supported");
        }
    }

    void Update()
    {
        // Checked every frame, so the button appears as soon as an ad finishes loading.
        if (Advertisement.isReady())
        {
            button.SetActive(true);
        }
    }

    

    void showAdnsHndler(ShowResult result)
    {
        Debug.Log("showAdnsHndler "+result.ToString ());
    }

    #region BTNS_HANDLER

    public void handler_showAds()
    {
        Debug.Log("handler show ads");
        var options = new ShowOptions();
        options.pause = true;
        options.resultCallback = showAdnsHndler;

        // A null placement id asks for the default placement. options.pause pauses the game while
        // the ad plays, and showAdnsHndler receives the finished, skipped or failed result.
        Advertisement.Show(null,options);
    }
    #endregion
}
