/*
 * Wraps Google Play Games sign-in, leaderboard display and score reporting in a singleton that
 * survives scene loads. logIn activates the platform and starts authentication. showBoard and
 * includeScore check authentication first, so they only act after a logIn callback has succeeded.
 * On success, lbid becomes the default leaderboard for the platform UI, and scores are reported to
 * the same id.
 */
using UnityEngine;
using GooglePlayGames.BasicApi;
using GooglePlayGames;
using System;
using UnityEngine.SocialPlatforms;

public class GamingCenterManager : MonoBehaviour {
    public static GamingCenterManager Instance;
    /// <summary>
    /// Set to true at the start of every logIn call, whether or not sign-in later succeeds.
    /// </summary>
    public Boolean loginTryed;

    void Awake()
    {
        // Each Awake overwrites Instance, so a later copy of this component replaces the earlier
        // one as the singleton.
        Instance = this;
        DontDestroyOnLoad(this);
    }



    public static string lbid = "YOUR_LEADERBOARD_ID";
    public void logIn()
    {
        loginTryed = true;
        PlayGamesPlatform.DebugLogEnabled = true;
        PlayGamesPlatform.Activate();


        if(!PlayGamesPlatform.Instance.localUser.authenticated)
        {
            PlayGamesPlatform.Instance.localUser.Authenticate((bool success) => {
                if (success)
                {
                    Debug.Log("GamingCenterManager We're signed in! Welcome " + PlayGamesPlatform.Instance.localUser.userName);
                    PlayGamesPlatform.Instance.SetDefaultLeaderboardForUI(lbid);
                }
                else
                {
                    Debug.Log("GamingCenterManager Oh... we're not signed in.");
                }

            });
        }
        else
        {
            Debug.Log("You're already signed in.");
        }
    }

    public void showBoard()
    {
        if (PlayGamesPlatform.Instance.localUser.authenticated)
        {
            PlayGamesPlatform.Instance.ShowLeaderboardUI();
            Debug.Log("try show UI");
        }
        else
        {
            Debug.Log("game center does'nt loaded");
            NotificationManager.Instance.showNotification("Please try later.", null);
        }


    }

 

    /// <summary>
    /// Calls made while not authenticated return silently, and the score is dropped.
    /// </summary>
    public void includeScore(Single score)
    {
        if (!PlayGamesPlatform.Instance.localUser.authenticated)
        {
            return;
        }

        Debug.Log("include score " + score);
        // Convert.ToInt64 rounds a float to the nearest integer, with halves going to the even
        // value, so 12.5 is reported as 12 and 13.5 as 14.
        PlayGamesPlatform.Instance.ReportScore(Convert.ToInt64(score), lbid, (success) =>
        {
            Debug.Log("includeScore success " + success);
        });

    }
}
