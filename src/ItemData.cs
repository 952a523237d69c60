using System;
using System.Collections.Generic;
using UnityEngine;

namespace SOLVITIX
{
	/// <summary>
	/// Items from "Data/Item": gain count and gold price, name and description text ids, icon.
	/// </summary>
	public static class ItemData
	{
		public class Data
		{
			public int GAIN_CNT;
			public int ITEM_PRICE;
			public int NAME_ID;
			public int DESC_ID;
			public string ICON;
		}

		private static Dictionary<eITEM_TYPE, Data> mDatas = new Dictionary<eITEM_TYPE, Data>();

		/// <summary>
		/// Columns: TYPE (eITEM_TYPE name), GAIN_CNT, ITEM_PRICE, NAME_ID, DESC_ID, ICON (under Image/).
		/// </summary>
		public static void Load()
		{
			mDatas.Clear();
			foreach (string[] row in DataMgr.LoadTable("Data/Item"))
			{
				Data data = new Data();
				data.GAIN_CNT = int.Parse(row[1]);
				data.ITEM_PRICE = int.Parse(row[2]);
				data.NAME_ID = int.Parse(row[3]);
				data.DESC_ID = int.Parse(row[4]);
				data.ICON = row[5];
				mDatas[(eITEM_TYPE)Enum.Parse(typeof(eITEM_TYPE), row[0])] = data;
			}
		}

		public static Data Get(eITEM_TYPE _type)
		{
			return mDatas[_type];
		}

		public static string GetName(eITEM_TYPE _type)
		{
			return TextData.GetText(Get(_type).NAME_ID);
		}

		public static string GetDescription(eITEM_TYPE _type)
		{
			return TextData.GetText(Get(_type).DESC_ID);
		}

		public static Sprite GetIcon(eITEM_TYPE _type)
		{
			return ResMgr.LoadSprite("Image/" + Get(_type).ICON);
		}
	}
}
