// Stand-in for the Google Play Games plug-in: a plain local sign-in service. Authenticate signs a
// local player in on a later frame; reported scores (the best on each board) and unlocked
// achievements are held while the game runs; the Show...UI calls print them.
using System;
using System.Collections.Generic;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
	public class PlayGamesClientConfiguration
	{
		public class Builder
		{
			public PlayGamesClientConfiguration Build()
			{
				return new PlayGamesClientConfiguration();
			}
		}
	}

	public enum CommonStatusCodes
	{
	}

	public class PlayerStats
	{
	}
}

namespace GooglePlayGames.Native.PInvoke
{
	public class PlatformConfiguration
	{
	}
}

namespace GooglePlayGames.OurUtils
{
	public static class Logger
	{
		public static bool DebugLogEnabled { get; set; }
	}
}

namespace GooglePlayGames
{
	public interface TokenClient
	{
	}

	public class PlayGamesPlatform : ISocialPlatform
	{
		private static PlayGamesPlatform s_instance;

		private readonly LocalUser m_localUser = new LocalUser();
		private readonly Dictionary<string, long> m_scores = new Dictionary<string, long>();
		private readonly List<string> m_achievements = new List<string>();

		public static bool DebugLogEnabled { get; set; }
		public static PlayGamesPlatform Instance { get { return s_instance; } }

		public ILocalUser localUser { get { return m_localUser; } }

		public static void InitializeInstance(PlayGamesClientConfiguration configuration)
		{
			s_instance = new PlayGamesPlatform();
		}

		public static PlayGamesPlatform Activate()
		{
			Social.Active = s_instance;
			return s_instance;
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			if (m_localUser.authenticated)
			{
				long best;
				if (!m_scores.TryGetValue(board, out best) || best < score)
				{
					m_scores[board] = score;
				}
			}
			// Called before ReportScore returns; the real plug-in calls back only once the service
			// has answered.
			callback(m_localUser.authenticated);
		}

		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			if (m_localUser.authenticated && progress >= 100.0 && !m_achievements.Contains(achievementID))
			{
				m_achievements.Add(achievementID);
			}
			callback(m_localUser.authenticated);
		}

		public void ShowLeaderboardUI()
		{
			Debug.Log("Leaderboards:");
			foreach (KeyValuePair<string, long> score in m_scores)
			{
				Debug.Log(score.Key + " " + score.Value);
			}
		}

		public void ShowAchievementsUI()
		{
			Debug.Log("Achievements:");
			foreach (string achievement in m_achievements)
			{
				Debug.Log(achievement);
			}
		}

		internal bool TryGetScore(string board, out long score)
		{
			score = 0;
			return m_localUser.authenticated && m_scores.TryGetValue(board, out score);
		}

		private class LocalUser : ILocalUser
		{
			public bool authenticated { get; private set; }

			/// <summary>
			/// Always succeeds, with no prompt; a real sign-in can fail and report false.
			/// </summary>
			public void Authenticate(Action<bool> callback)
			{
				EngineHost.Later(delegate
				{
					authenticated = true;
					callback(true);
				});
			}
		}
	}

	public class PlayGamesLeaderboard
	{
		private readonly string m_id;

		public TimeScope timeScope;
		public IScore localUserScore { get; private set; }

		public PlayGamesLeaderboard(string id)
		{
			m_id = id;
		}

		/// <summary>The player's best on this board, with rank 1; false where the player has none.</summary>
		public void LoadScores(Action<bool> callback)
		{
			// timeScope is ignored here, while the real leaderboard loads scores for the chosen
			// span.
			long value;
			bool isLoaded = PlayGamesPlatform.Instance.TryGetScore(m_id, out value);
			localUserScore = isLoaded ? new Score(value) : null;
			callback(isLoaded);
		}

		private class Score : IScore
		{
			public Score(long value)
			{
				this.value = value;
			}

			public long value { get; private set; }
			/// <summary>
			/// Always 1 here; the real plug-in gives the player's place on the board.
			/// </summary>
			public int rank { get { return 1; } }
		}
	}
}
