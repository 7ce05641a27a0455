// Stand-in for the Tapjoy ad plugin (TapjoyPlugin, TapjoyEvent, TapjoyEventRequest). Connecting
// succeeds, every event has one blank ad that closes as soon as it is shown, the points balance
// starts at 0. Each answer comes on a later frame, as the plugin's do.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class TapjoyPlugin
{
	public static event Action connectCallSucceeded;
	public static event Action connectCallFailed;
	public static event Action<int> getTapPointsSucceeded;
	public static event Action getTapPointsFailed;
	public static event Action<int> spendTapPointsSucceeded;
	public static event Action spendTapPointsFailed;
	public static event Action awardTapPointsSucceeded;
	public static event Action awardTapPointsFailed;
	public static event Action<int> tapPointsEarned;
	public static event Action videoAdStarted;
	public static event Action videoAdFailed;
	public static event Action videoAdCompleted;
	public static event Action<TapjoyViewType> viewOpened;
	public static event Action<TapjoyViewType> viewClosed;
	public static event Action showOffersFailed;

	static int points;

	public static void RequestTapjoyConnect(string appId, string secretKey, Dictionary<string, object> flags)
	{
		// The keys and flags are ignored and connecting always succeeds, with no call to the
		// Tapjoy service.
		Engine.Later(() => { if (connectCallSucceeded != null) connectCallSucceeded(); });
	}

	/// <summary>
	/// An empty body, where the plugin passes the pause on to the Tapjoy SDK.
	/// </summary>
	public static void AppPause() { }

	public static void AppResume() { }

	public static void GetTapPoints()
	{
		Engine.Later(() => { if (getTapPointsSucceeded != null) getTapPointsSucceeded(points); });
	}

	public static int QueryTapPoints() { return points; }

	public static void ShowOffers() { OpenAndClose(TapjoyViewType.OFFERWALL); }

	public static void ShowDefaultEarnedCurrencyAlert() { Debug.Log("Tapjoy: you earned points"); }

	/// <summary>For tests: the offer wall credits points, reported through tapPointsEarned.</summary>
	public static void EarnPoints(int earned)
	{
		points += earned;
		Engine.Later(() => { if (tapPointsEarned != null) tapPointsEarned(earned); });
	}

	internal static void OpenAndClose(TapjoyViewType view, Action opened = null, Action closed = null)
	{
		Engine.Later(() =>
		{
			if (opened != null) opened();
			if (viewOpened != null) viewOpened(view);
			if (viewClosed != null) viewClosed(view);
			if (closed != null) closed();
		});
	}
}

public class TapjoyEvent
{
	readonly string name;
	readonly ITapjoyEvent callback;
	bool available, ready;

	public TapjoyEvent(string eventName, ITapjoyEvent callback)
	{
		name = eventName;
		this.callback = callback;
	}

	public string GetName() { return name; }

	/// <summary>
	/// Preloading is ignored in this stub.
	/// </summary>
	public void EnablePreload(bool preload) { }

	/// <summary>One blank ad: SendEventSucceeded with content, then ContentIsReady.</summary>
	public void Send()
	{
		Engine.Later(() =>
		{
			available = true;
			callback.SendEventSucceeded(this, true);
			Engine.Later(() =>
			{
				ready = true;
				callback.ContentIsReady(this, 0);
			});
		});
	}

	public bool IsContentAvailable() { return available; }

	public bool IsContentReady() { return ready; }

	public void Show()
	{
		TapjoyPlugin.OpenAndClose(TapjoyViewType.FULL_SCREEN_AD,
			() => callback.ContentDidAppear(this),
			() => callback.ContentDidDisappear(this));
	}
}

public class TapjoyEventRequest
{
	public int type;
	public string identifier;
	public int quantity;

	public void EventRequestCompleted() { }
}
