// Stand-in for Google Play Games (GooglePlayGames.PlayGamesPlatform) behind Unity's Social API
// (UnityEngine.Social, UnityEngine.SocialPlatforms). Sign-in answers its callback on a later
// frame, succeeding when the device is connected; scores reported while signed in are kept per
// leaderboard; the leaderboard UI prints the board with its kept scores, best first.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.StandIn;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		void Authenticate(Action<bool> callback);
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportScore(long score, string board, Action<bool> callback);
	}
}

namespace UnityEngine
{
	public static class Social
	{
		public static ISocialPlatform Active { get; set; }
		public static ILocalUser localUser { get { return Active.localUser; } }
		public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
	}
}

namespace GooglePlayGames
{
	public class PlayGamesLocalUser : ILocalUser
	{
		internal bool pSignedIn;

		public void Authenticate(Action<bool> callback)
		{
			Player.Later(() =>
			{
				pSignedIn = pSignedIn || Device.Connected;
				Player.Print(pSignedIn ? "PlayGames: signed in" : "PlayGames: sign-in failed (no connection)");
				callback(pSignedIn);
			});
		}
	}

	public class PlayGamesPlatform : ISocialPlatform
	{
		public static bool DebugLogEnabled { get; set; }
		public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();

		static readonly Dictionary<string, List<long>> sScores = new Dictionary<string, List<long>>();
		readonly PlayGamesLocalUser pUser = new PlayGamesLocalUser();

		internal static void Reset()
		{
			Social.Active = null;
			DebugLogEnabled = false;
			Instance.pUser.pSignedIn = false;
			sScores.Clear();
		}

		// For tests: the scores kept on that leaderboard, in the order reported.
		public static long[] ReportedScores(string leaderboardId)
		{
			List<long> lScores;
			return sScores.TryGetValue(leaderboardId, out lScores) ? lScores.ToArray() : new long[0];
		}

		public static PlayGamesPlatform Activate()
		{
			Social.Active = Instance;
			return Instance;
		}

		public ILocalUser localUser { get { return pUser; } }

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			bool lKept = pUser.pSignedIn;
			if (lKept)
			{
				if (!sScores.ContainsKey(board)) sScores[board] = new List<long>();
				sScores[board].Add(score);
			}
			Player.Print("PlayGames: score " + score + " for " + board + (lKept ? " kept" : " refused (not signed in)"));
			Player.Later(() => { if (callback != null) callback(lKept); });
		}

		public void ShowLeaderboardUI(string leaderboardId)
		{
			if (!pUser.pSignedIn)
			{
				Player.Print("PlayGames: leaderboard not shown (not signed in)");
				return;
			}
			Player.Print("PlayGames: leaderboard " + leaderboardId + ": " + string.Join(", ", ReportedScores(leaderboardId).OrderByDescending(s => s)));
		}
	}
}
