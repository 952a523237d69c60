using System;
using UnityEngine;

namespace SOLVITIX
{
	/// <summary>
	/// The player's save: one JSON string under one PlayerPrefs key, also the cloud save's data.
	/// </summary>
	public static class PlayerData
	{
		private const string KEY = "PlayerData";

		private const string BOARD_STAR = "leaderboard_total_star";

		private const string BOARD_SCORE = "leaderboard_total_score";

		/// <summary>
		/// Every saved field with its default. Scores are kept by mode * StageData.MAX_CNT + stage - 1.
		/// </summary>
		[Serializable]
		private class SaveData
		{
			public int GOLD;
			public int[] ITEMS = new int[Enum.GetValues(typeof(eITEM_TYPE)).Length];
			public int[] ACHIEVEMENTS = new int[Enum.GetValues(typeof(eACHIEVEMENT_TYPE)).Length];
			public int[] SCORES = new int[StageData.MODE_CNT * StageData.MAX_CNT];
			public eLANGUAGE_TYPE LANGUAGE = eLANGUAGE_TYPE.en;
			public bool BGM = true;
			public bool FX = true;
			public long LOGIN_TIME;
			public long LAST_SAVE_TIME;
			public ePLATFORM_TYPE PLATFORM = ePLATFORM_TYPE.device;
			public string USER_ID = string.Empty;
			public int GameMode;
			public bool IsGameModeSelect;
		}

		private static SaveData mData = new SaveData();

		public static int GOLD
		{
			get { return mData.GOLD; }
		}

		public static eLANGUAGE_TYPE LANGUAGE
		{
			get { return mData.LANGUAGE; }
			set { mData.LANGUAGE = value; }
		}

		public static bool BGM
		{
			get { return mData.BGM; }
			set { mData.BGM = value; }
		}

		public static bool FX
		{
			get { return mData.FX; }
			set { mData.FX = value; }
		}

		/// <summary>
		/// DateTime ticks of the last daily gift.
		/// </summary>
		public static long LOGIN_TIME
		{
			get { return mData.LOGIN_TIME; }
			set { mData.LOGIN_TIME = value; }
		}

		/// <summary>
		/// DateTime ticks of the last cloud save, 0 when never saved.
		/// </summary>
		public static long LAST_SAVE_TIME
		{
			get { return mData.LAST_SAVE_TIME; }
			set { mData.LAST_SAVE_TIME = value; }
		}

		public static ePLATFORM_TYPE PLATFORM
		{
			get { return mData.PLATFORM; }
			set { mData.PLATFORM = value; }
		}

		public static string USER_ID
		{
			get { return mData.USER_ID; }
			set { mData.USER_ID = value; }
		}

		public static int GameMode
		{
			get { return mData.GameMode; }
			set { mData.GameMode = value; }
		}

		public static bool IsGameModeSelect
		{
			get { return mData.IsGameModeSelect; }
			set { mData.IsGameModeSelect = value; }
		}

		/// <summary>
		/// Starts from the defaults, then reads the stored save if there is one.
		/// </summary>
		public static void Load()
		{
			mData = new SaveData();
			if (PlayerPrefs.HasKey(KEY))
				mData = JsonUtility.FromJson<SaveData>(PlayerPrefs.GetString(KEY));
		}

		public static void Save()
		{
			PlayerPrefs.SetString(KEY, JsonUtility.ToJson(mData));
			PlayerPrefs.Save();
		}

		public static void AddGold(int _gold)
		{
			mData.GOLD += _gold;
		}

		public static void AddItemCnt(eITEM_TYPE _type, int _cnt)
		{
			mData.ITEMS[(int)_type] += _cnt;
		}

		public static void AddAchievement(eACHIEVEMENT_TYPE _type, int _value)
		{
			mData.ACHIEVEMENTS[(int)_type] += _value;
		}

		/// <summary>
		/// The stage's best score, 0 when not cleared.
		/// </summary>
		public static int GetStageScore(int _mode, int _stage)
		{
			return mData.SCORES[_mode * StageData.MAX_CNT + _stage - 1];
		}

		/// <summary>
		/// The first stage without a score, at most StageData.MAX_CNT.
		/// </summary>
		public static int GetCurrStage(int _mode)
		{
			int stage = 1;
			while (stage < StageData.MAX_CNT && GetStageScore(_mode, stage) > 0)
				stage++;
			return stage;
		}

		public static int GetTotalStageStar()
		{
			int star = 0;
			for (int mode = 0; mode < StageData.MODE_CNT; ++mode)
			{
				for (int stage = 1; stage <= StageData.MAX_CNT; ++stage)
					star += StageData.GetStar(mode, stage, GetStageScore(mode, stage));
			}
			return star;
		}

		/// <summary>
		/// Signs in; on success the platform becomes google and is saved. _onResult may be null.
		/// </summary>
		public static void GameCenterLogin(Action<bool> _onResult)
		{
			CGPGS.Login((bool _success) =>
			{
				if (_success)
				{
					mData.PLATFORM = ePLATFORM_TYPE.google;
					Save();
				}
				if (_onResult != null)
					_onResult(_success);
			});
		}

		/// <summary>
		/// Reports the total stars and the total score of every stage, then calls back.
		/// </summary>
		public static void ReportLeaderboards(Action _onFinish)
		{
			long score = 0;
			foreach (int s in mData.SCORES)
				score += s;
			CGPGS.ReportScore(BOARD_STAR, GetTotalStageStar(), (bool _b) =>
			{
				CGPGS.ReportScore(BOARD_SCORE, score, (bool _b2) => _onFinish());
			});
		}

		/// <summary>
		/// Reports each achievement's progress (its id is the eACHIEVEMENT_TYPE name) in turn, then
		/// calls back.
		/// </summary>
		public static void ReportAchievements(Action _onFinish)
		{
			ReportAchievement(0, _onFinish);
		}

		private static void ReportAchievement(int _idx, Action _onFinish)
		{
			if (_idx >= mData.ACHIEVEMENTS.Length)
			{
				_onFinish();
				return;
			}
			CGPGS.ReportProgress(((eACHIEVEMENT_TYPE)_idx).ToString(), mData.ACHIEVEMENTS[_idx], (bool _b) => ReportAchievement(_idx + 1, _onFinish));
		}

		/// <summary>
		/// Saves locally, then uploads the whole save.
		/// </summary>
		public static void SaveCloud(Action<bool> _onResult)
		{
			Save();
			CGPGS.SaveGame(JsonUtility.ToJson(mData), _onResult);
		}

		/// <summary>
		/// Downloads the whole save; on success it replaces this one, is saved locally and the texts
		/// follow its language.
		/// </summary>
		public static void LoadCloud(Action<bool> _onResult)
		{
			CGPGS.LoadGame((bool _success, string _data) =>
			{
				if (_success)
				{
					mData = JsonUtility.FromJson<SaveData>(_data);
					Save();
					TextData.Load(mData.LANGUAGE);
				}
				_onResult(_success);
			});
		}
	}
}
