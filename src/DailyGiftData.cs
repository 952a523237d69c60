using System;
using UnityEngine;

namespace SOLVITIX
{
	/// <summary>
	/// A week of daily gifts from "Data/DailyGift", one a day of the week. Gold shows the coin
	/// icon and its own name; an item gift shows that item's icon and name.
	/// </summary>
	public static class DailyGiftData
	{
		private const int GOLD_NAME_ID = 88;

		private const string GOLD_ICON = "Image/coin00";

		private static eGIFT_TYPE[] mTypes = new eGIFT_TYPE[7];

		private static int[] mCnts = new int[7];

		/// <summary>
		/// Columns: DAY (DayOfWeek name), TYPE (eGIFT_TYPE name), CNT.
		/// </summary>
		public static void Load()
		{
			foreach (string[] row in DataMgr.LoadTable("Data/DailyGift"))
			{
				int day = (int)Enum.Parse(typeof(DayOfWeek), row[0]);
				mTypes[day] = (eGIFT_TYPE)Enum.Parse(typeof(eGIFT_TYPE), row[1]);
				mCnts[day] = int.Parse(row[2]);
			}
		}

		/// <summary>
		/// Today's gift by the day of the week; its count goes to _cnt.
		/// </summary>
		public static eGIFT_TYPE GetToday(ref int _cnt)
		{
			int day = (int)DateTime.Now.DayOfWeek;
			_cnt = mCnts[day];
			return mTypes[day];
		}

		public static Sprite GetIcon(eGIFT_TYPE _type)
		{
			if (_type == eGIFT_TYPE.GOLD)
				return ResMgr.LoadSprite(GOLD_ICON);
			return ItemData.GetIcon(ToItem(_type));
		}

		public static string GetName(eGIFT_TYPE _type)
		{
			if (_type == eGIFT_TYPE.GOLD)
				return TextData.GetText(GOLD_NAME_ID);
			return ItemData.GetName(ToItem(_type));
		}

		private static eITEM_TYPE ToItem(eGIFT_TYPE _type)
		{
			return (eITEM_TYPE)Enum.Parse(typeof(eITEM_TYPE), _type.ToString());
		}
	}
}
