// Stand-in for the InMobi ad plugin for Android (Prime31): banners and interstitials load, and a
// shown interstitial is dismissed at once. Each answer comes on a later frame.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum InMobiAdPosition { TopLeft, TopCenter, TopRight, BottomLeft, BottomCenter, BottomRight }

public enum InMobiAdSize { Banner, Leaderboard }

public enum InMobiLogLevel { None, Debug, Verbose }

public enum IMErrorCode { INTERNAL_ERROR, INVALID_REQUEST, NO_FILL }

public static class InMobiAndroidManager
{
	public static Action onDismissInterstitialScreenEvent;
	public static Action<IMErrorCode> onInterstitialFailedEvent;
	public static Action<Dictionary<string, object>> onInterstitialInteractionEvent;
	public static Action onInterstitialLoadedEvent;
	public static Action onLeaveApplicationEvent;
	public static Action onShowInterstitialScreenEvent;
	public static Action<Dictionary<string, object>> onBannerInteractionEvent;
	public static Action<IMErrorCode> onBannerRequestFailedEvent;
	public static Action onBannerRequestSucceededEvent;
	public static Action onDismissBannerScreenEvent;
	public static Action onShowBannerScreenEvent;
	public static Action<Dictionary<string, object>> onIncentCompletedEvent;

	internal static void Raise(Func<Action> handlers)
	{
		Engine.Later(() => { Action a = handlers(); if (a != null) a(); });
	}
}

public static class InMobiAndroid
{
	static string interstitialState = "init";

	/// <summary>
	/// init does nothing in this stub, where the plugin starts the InMobi SDK.
	/// </summary>
	public static void init(string appId, Dictionary<string, string> parameters) { }

	public static string getInterstitialState() { return interstitialState; }

	/// <summary>
	/// The log level is ignored here.
	/// </summary>
	public static void setLogLevel(InMobiLogLevel level) { }

	public static void createBanner(InMobiAdPosition position, string appId, InMobiAdSize size, int refreshInterval)
	{
		// The arguments are ignored and every request succeeds, with no banner shown.
		InMobiAndroidManager.Raise(() => InMobiAndroidManager.onBannerRequestSucceededEvent);
	}

	public static void loadInterstitial(string appId)
	{
		interstitialState = "ready";
		InMobiAndroidManager.Raise(() => InMobiAndroidManager.onInterstitialLoadedEvent);
	}

	public static void showInterstitial()
	{
		interstitialState = "init";
		InMobiAndroidManager.Raise(() => InMobiAndroidManager.onShowInterstitialScreenEvent);
		InMobiAndroidManager.Raise(() => InMobiAndroidManager.onDismissInterstitialScreenEvent);
	}
}

namespace Prime31
{
	public static class Utils
	{
		public static void logObject(object obj)
		{
			IDictionary<string, object> dictionary = obj as IDictionary<string, object>;
			if (dictionary == null)
			{
				Debug.Log(obj);
				return;
			}
			foreach (KeyValuePair<string, object> pair in dictionary) Debug.Log(pair.Key + ": " + pair.Value);
		}
	}
}
