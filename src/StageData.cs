using System;
using System.Collections.Generic;

namespace SOLVITIX
{
	/// <summary>
	/// Stages of both modes from "Data/Stage": stage id, three star thresholds and the missions.
	/// </summary>
	public static class StageData
	{
		public const int MODE_CNT = 2;

		public const int MAX_CNT = 40;

		public class Data
		{
			public int STAGE_ID;
			public int[] STAR_SCORES = new int[3];
			public List<MissionData> MISSIONS = new List<MissionData>();
		}

		private static Data[] mDatas = new Data[MODE_CNT * MAX_CNT];

		/// <summary>
		/// Columns: MODE, STAGE (1..MAX_CNT), STAGE_ID, STAR1, STAR2, STAR3, missions (eMISSION_TYPE
		/// names, comma-separated).
		/// </summary>
		public static void Load()
		{
			foreach (string[] row in DataMgr.LoadTable("Data/Stage"))
			{
				Data data = new Data();
				data.STAGE_ID = int.Parse(row[2]);
				for (int i = 0; i < 3; ++i)
					data.STAR_SCORES[i] = int.Parse(row[3 + i]);
				foreach (string name in row[6].Split(','))
				{
					MissionData mission = new MissionData();
					mission.type = (eMISSION_TYPE)Enum.Parse(typeof(eMISSION_TYPE), name.Trim());
					data.MISSIONS.Add(mission);
				}
				mDatas[int.Parse(row[0]) * MAX_CNT + int.Parse(row[1]) - 1] = data;
			}
		}

		public static Data Get(int _mode, int _stage)
		{
			return mDatas[_mode * MAX_CNT + _stage - 1];
		}

		/// <summary>
		/// 0 without a score; otherwise 3, 2 or 1 by the highest threshold reached (a positive score
		/// below the first threshold still gives 1).
		/// </summary>
		public static int GetStar(int _mode, int _stage, int _score)
		{
			if (_score <= 0)
				return 0;
			int[] scores = Get(_mode, _stage).STAR_SCORES;
			if (_score >= scores[2])
				return 3;
			if (_score >= scores[1])
				return 2;
			return 1;
		}

		public static List<MissionData> GetMissionDatas(int _mode, int _stage)
		{
			return Get(_mode, _stage).MISSIONS;
		}
	}
}
