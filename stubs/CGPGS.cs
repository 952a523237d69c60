// Stand-in for the platform's game services: player sign-in, leaderboards and achievements (the
// reports are kept in memory and shown as lines) and the saved game in the cloud, kept here as the
// file cloud_save.txt in the data folder.
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace SOLVITIX
{
	public static class CGPGS
	{
		private static bool mIsSignedIn = false;
		private static Dictionary<string, long> mScores = new Dictionary<string, long>();
		private static Dictionary<string, int> mProgress = new Dictionary<string, int>();

		public static bool Authenticated
		{
			get { return mIsSignedIn; }
		}

		private static string SavePath
		{
			get { return Path.Combine(Application.persistentDataPath, "cloud_save.txt"); }
		}

		public static void Login(System.Action<bool> _onResult)
		{
			// Sign-in here succeeds at once with no prompt, while the platform's own sign-in can
			// fail or be cancelled by the player.
			mIsSignedIn = true;
			Debug.Log("Sign-in: signed in");
			_onResult?.Invoke(true);
		}

		public static void Logout()
		{
			mIsSignedIn = false;
			Debug.Log("Sign-in: signed out");
		}

		public static void ReportScore(string _boardId, long _score, System.Action<bool> _onResult)
		{
			if (mIsSignedIn)
			{
				mScores[_boardId] = _score;
				Debug.Log("Score reported to " + _boardId + ": " + _score);
			}
			_onResult?.Invoke(mIsSignedIn);
		}

		public static void ReportProgress(string _achievementId, int _value, System.Action<bool> _onResult)
		{
			if (mIsSignedIn)
			{
				mProgress[_achievementId] = _value;
				Debug.Log("Progress reported to " + _achievementId + ": " + _value);
			}
			_onResult?.Invoke(mIsSignedIn);
		}

		public static void ShowLeaderboardUI()
		{
			if (mScores.Count == 0)
				Debug.Log("Leaderboard: no scores");
			foreach (KeyValuePair<string, long> score in mScores)
				Debug.Log("Leaderboard " + score.Key + ": " + score.Value);
		}

		public static void ShowAchievements()
		{
			if (mProgress.Count == 0)
				Debug.Log("Achievements: none");
			foreach (KeyValuePair<string, int> progress in mProgress)
				Debug.Log("Achievement " + progress.Key + ": " + progress.Value);
		}

		public static void SaveGame(string _data, System.Action<bool> _onResult)
		{
			if (mIsSignedIn)
			{
				File.WriteAllText(SavePath, _data);
				Debug.Log("Cloud save: saved");
			}
			else Debug.Log("Cloud save: refused (signed out)");
			_onResult?.Invoke(mIsSignedIn);
		}

		public static void LoadGame(System.Action<bool, string> _onResult)
		{
			string data = null;
			if (!mIsSignedIn)
				Debug.Log("Cloud load: refused (signed out)");
			else if (!File.Exists(SavePath))
				Debug.Log("Cloud load: no saved game");
			else
			{
				data = File.ReadAllText(SavePath);
				Debug.Log("Cloud load: loaded");
			}
			_onResult?.Invoke(data != null, data);
		}
	}
}
