// Stand-in for Google Play Games (sign-in, leaderboards, achievements): a local player that always signs in;
// scores and achievements are kept in the account's folder (PLAY_GAMES_DATA, else ./PlayGamesCloud).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform
	{
		static PlayGamesPlatform instance;

		public static bool DebugLogEnabled { get; set; }

		public static PlayGamesPlatform Instance
		{
			get
			{
				if (instance == null)
					instance = new PlayGamesPlatform();
				return instance;
			}
		}

		readonly PlayGamesLocalUser user = new PlayGamesLocalUser();
		readonly SavedGameClient savedGame = new SavedGameClient();

		public static void InitializeInstance(PlayGamesClientConfiguration config)
		{
			instance = new PlayGamesPlatform();
		}

		public static PlayGamesPlatform Activate()
		{
			Social.Active = Instance;
			return Instance;
		}

		internal static void Reset()
		{
			instance = null;
			DebugLogEnabled = false;
		}

		public ILocalUser localUser { get { return user; } }

		public SavedGameClient SavedGame { get { return savedGame; } }

		public void SignOut()
		{
			user.authenticated = false;
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			if (user.authenticated)
			{
				PlayGamesAccount account = PlayGamesAccount.Load();
				long best;
				// Only a higher score replaces the stored one; Play Games leaderboards can also
				// rank lower scores first, which this ignores.
				if (!account.Scores.TryGetValue(board, out best) || score > best)
					account.Scores[board] = score;
				account.Save();
			}
			if (callback != null)
				callback(user.authenticated);
		}

		public void ReportProgress(string id, double progress, Action<bool> callback)
		{
			if (user.authenticated)
			{
				PlayGamesAccount account = PlayGamesAccount.Load();
				double old;
				if (!account.Achievements.TryGetValue(id, out old) || progress > old)
					account.Achievements[id] = progress;
				account.Save();
			}
			if (callback != null)
				callback(user.authenticated);
		}

		public Achievement GetAchievement(string id)
		{
			double progress;
			if (!PlayGamesAccount.Load().Achievements.TryGetValue(id, out progress))
				return null;
			return new Achievement { IsUnlocked = progress >= 100 };
		}

		public void LoadAchievements(Action<IAchievement[]> callback)
		{
			// Lists only achievements reported to this account, while Play Games lists every
			// achievement defined for the game, with its state.
			IAchievement[] list = PlayGamesAccount.Load().Achievements
				.Select(a => (IAchievement)new PlayGamesAchievement { id = a.Key, percentCompleted = a.Value }).ToArray();
			callback(list);
		}

		public void ShowLeaderboardUI()
		{
			// Prints the stored best scores instead of opening the Play Games leaderboard screen.
			Console.WriteLine("Play Games leaderboards:");
			foreach (var score in PlayGamesAccount.Load().Scores)
				Console.WriteLine("  " + score.Key + ": " + score.Value);
		}

		public void ShowAchievementsUI()
		{
			Console.WriteLine("Play Games achievements:");
			foreach (var a in PlayGamesAccount.Load().Achievements)
				Console.WriteLine("  " + a.Key + ": " + (a.Value >= 100 ? "unlocked" : a.Value + "%"));
		}
	}

	public class PlayGamesClientConfiguration
	{
		public class Builder
		{
			public Builder EnableSavedGames()
			{
				return this;
			}

			public PlayGamesClientConfiguration Build()
			{
				return new PlayGamesClientConfiguration();
			}
		}
	}

	class PlayGamesLocalUser : ILocalUser
	{
		public bool authenticated { get; set; }

		public void Authenticate(Action<bool> callback)
		{
			authenticated = true;
			if (callback != null)
				callback(true);
		}
	}

	class PlayGamesAchievement : IAchievement
	{
		public string id;
		public double percentCompleted { get; set; }

		public void ReportProgress(Action<bool> callback)
		{
			PlayGamesPlatform.Instance.ReportProgress(id, percentCompleted, callback);
		}
	}

	// The account's data: account.json (scores, achievements, saved games newest last) and NAME.sav / NAME.png per saved game.
	class PlayGamesAccount
	{
		public Dictionary<string, long> Scores { get; set; } = new Dictionary<string, long>();
		public Dictionary<string, double> Achievements { get; set; } = new Dictionary<string, double>();
		public List<string> SavedGames { get; set; } = new List<string>();

		public static string Folder
		{
			get { return Environment.GetEnvironmentVariable("PLAY_GAMES_DATA") ?? "PlayGamesCloud"; }
		}

		public static string PathOf(string file)
		{
			return System.IO.Path.Combine(Folder, file);
		}

		public static PlayGamesAccount Load()
		{
			string path = PathOf("account.json");
			return File.Exists(path) ? JsonSerializer.Deserialize<PlayGamesAccount>(File.ReadAllText(path)) : new PlayGamesAccount();
		}

		public void Save()
		{
			Directory.CreateDirectory(Folder);
			File.WriteAllText(PathOf("account.json"), JsonSerializer.Serialize(this));
		}
	}
}

namespace GooglePlayGames.BasicApi
{
	public class Achievement
	{
		public bool IsUnlocked { get; set; }
	}
}
