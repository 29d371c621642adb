// Stand-in for Unity's Social API (UnityEngine.Social, UnityEngine.SocialPlatforms) and the Play Games
// plugin's PlayGamesPlatform: sign-in succeeds, reported scores and achievements are kept, and the
// leaderboard UI prints the board and its scores.
using System;
using System.Collections.Generic;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms {

	public interface ILocalUser {
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}

	public interface ISocialPlatform {
		ILocalUser localUser { get; }
		void ReportScore(long score, string board, Action<bool> callback);
	}
}

namespace UnityEngine {

	public static class Social {
		/// <summary>The platform in use. Play Games is the only one on this phone, so it is also the
		/// one in use before PlayGamesPlatform.Activate() makes it so.</summary>
		public static ISocialPlatform Active = PlayGamesPlatform.Instance;

		public static ILocalUser localUser { get { return Active.localUser; } }

		public static void ReportScore(long score, string board, Action<bool> callback) {
			Active.ReportScore(score, board, callback);
		}
	}
}

namespace GooglePlayGames {

	public class PlayGamesPlatform : ISocialPlatform {
		public static readonly PlayGamesPlatform Instance = new PlayGamesPlatform();

		/// <summary>Each leaderboard's reported scores, in the order they came.</summary>
		public readonly Dictionary<string, List<long>> scores = new Dictionary<string, List<long>>();
		/// <summary>Each achievement's progress in percent.</summary>
		public readonly Dictionary<string, double> achievements = new Dictionary<string, double>();

		readonly Player player = new Player();

		class Player : ILocalUser {
			public bool authenticated { get; private set; }
			public void Authenticate(Action<bool> callback) {
				authenticated = true;
				Engine.Print("[Play Games] signed in");
				if (callback != null) callback(true);
			}
		}

		public static void Activate() {
			Social.Active = Instance;
		}

		public ILocalUser localUser { get { return player; } }

		public void ReportScore(long score, string board, Action<bool> callback) {
			if (!player.authenticated) {
				Engine.Print("[Play Games] score " + score + " not reported to " + board + ": not signed in");
				if (callback != null) callback(false);
				return;
			}
			List<long> list;
			if (!scores.TryGetValue(board, out list)) scores[board] = list = new List<long>();
			list.Add(score);
			Engine.Print("[Play Games] score " + score + " reported to " + board);
			if (callback != null) callback(true);
		}

		public void ReportProgress(string achievement, double progress, Action<bool> callback) {
			if (!player.authenticated) {
				Engine.Print("[Play Games] achievement " + achievement + " not reported: not signed in");
				if (callback != null) callback(false);
				return;
			}
			double old;
			if (!achievements.TryGetValue(achievement, out old) || progress > old) achievements[achievement] = progress;
			Engine.Print("[Play Games] achievement " + achievement + " progress " + progress + "%");
			if (callback != null) callback(true);
		}

		/// <summary>All leaderboards.</summary>
		public void ShowLeaderboardUI() {
			Engine.Print("[Play Games] leaderboards (" + scores.Count + ")");
			foreach (string board in scores.Keys) PrintBoard(board);
		}

		public void ShowLeaderboardUI(string board) {
			PrintBoard(board);
		}

		void PrintBoard(string board) {
			List<long> list;
			var sorted = scores.TryGetValue(board, out list) ? new List<long>(list) : new List<long>();
			sorted.Sort((a, b) => b.CompareTo(a));
			Engine.Print("[Play Games] leaderboard " + board + ": " + (sorted.Count == 0 ? "no scores" : string.Join(", ", sorted)));
		}
	}
}
