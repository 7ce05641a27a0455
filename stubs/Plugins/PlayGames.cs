// Stand-in for the Play Games sign-in plugin (GooglePlayGames, UnityEngine.SocialPlatforms):
// Authenticate signs in a local player, ReportScore keeps the best score per board, the board UI
// is logged. Each answer comes on a later frame.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
		string userName { get; }
		void Authenticate(Action<bool> callback);
	}
}

namespace GooglePlayGames.BasicApi
{
	public class LocalPlayer : ILocalUser
	{
		public bool authenticated { get; private set; }
		public string userName { get; private set; }

		public void Authenticate(Action<bool> callback)
		{
			Engine.Later(() =>
			{
				authenticated = true;
				userName = "Local Player";
				callback(true);
			});
		}
	}
}

namespace GooglePlayGames
{
	public class PlayGamesPlatform
	{
		static PlayGamesPlatform instance;
		readonly Dictionary<string, long> best = new Dictionary<string, long>();
		string defaultBoard;

		public static bool DebugLogEnabled { get; set; }

		public static PlayGamesPlatform Instance { get { return instance ?? (instance = new PlayGamesPlatform()); } }

		public static PlayGamesPlatform Activate() { return Instance; }

		public ILocalUser localUser { get; private set; } = new BasicApi.LocalPlayer();

		public void SetDefaultLeaderboardForUI(string boardId) { defaultBoard = boardId; }

		public void ReportScore(long score, string boardId, Action<bool> callback)
		{
			long old;
			if (!best.TryGetValue(boardId, out old) || score > old) best[boardId] = score;
			Engine.Later(() => callback(true));
		}

		public void ShowLeaderboardUI()
		{
			long score;
			best.TryGetValue(defaultBoard ?? "", out score);
			Debug.Log("Leaderboard " + defaultBoard + ": best " + score);
		}
	}
}
