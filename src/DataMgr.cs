using System.Collections.Generic;
using UnityEngine;

namespace SOLVITIX
{
	public static class DataMgr
	{
		/// <summary>
		/// Loads the tables, then the player's data, then the texts in the player's language.
		/// </summary>
		public static void Init()
		{
			StageData.Load();
			IAPData.Load();
			ItemData.Load();
			DailyGiftData.Load();
			PlayerData.Load();
			TextData.Load(PlayerData.LANGUAGE);
		}

		/// <summary>
		/// Reads a tab-separated table from Resources ("Data/Stage" etc.): one row a line, blank
		/// lines and lines starting with '#' skipped.
		/// </summary>
		public static List<string[]> LoadTable(string _path)
		{
			List<string[]> rows = new List<string[]>();
			TextAsset asset = Resources.Load<TextAsset>(_path);
			foreach (string line in asset.text.Split('\n'))
			{
				string row = line.TrimEnd('\r');
				if (row.Length == 0 || row[0] == '#')
					continue;
				rows.Add(row.Split('\t'));
			}
			return rows;
		}
	}
}
