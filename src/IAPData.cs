using System.Collections.Generic;
using System.Globalization;

namespace SOLVITIX
{
	/// <summary>
	/// Gold shop rows from "Data/IAP". The row with both prices 0 is the free row (a reward video).
	/// </summary>
	public static class IAPData
	{
		public class Data
		{
			public int IAP_PRICE;
			public float IAP_PRICE_EN;
			public string TAG_ICON;
			public int IAP_QTY;
			public int BONUS;
			public string BILLING_CODE_GOOGLE;
		}

		private static List<Data> mDatas = new List<Data>();

		public static int MAX_CNT
		{
			get { return mDatas.Count; }
		}

		/// <summary>
		/// Gold for one reward video: the free row's quantity.
		/// </summary>
		public static int FREE_BONUS_NUM { get; private set; }

		/// <summary>
		/// Columns: IAP_PRICE, IAP_PRICE_EN, TAG_ICON, IAP_QTY, BONUS, BILLING_CODE_GOOGLE.
		/// </summary>
		public static void Load()
		{
			mDatas.Clear();
			foreach (string[] row in DataMgr.LoadTable("Data/IAP"))
			{
				Data data = new Data();
				data.IAP_PRICE = int.Parse(row[0]);
				data.IAP_PRICE_EN = float.Parse(row[1], CultureInfo.InvariantCulture);
				data.TAG_ICON = row[2];
				data.IAP_QTY = int.Parse(row[3]);
				data.BONUS = int.Parse(row[4]);
				data.BILLING_CODE_GOOGLE = row[5];
				if (IsFree(data))
					FREE_BONUS_NUM = data.IAP_QTY;
				mDatas.Add(data);
			}
		}

		public static Data Get(int _idx)
		{
			return mDatas[_idx];
		}

		/// <summary>
		/// Product ids of the paid rows, in the order of GetPrices.
		/// </summary>
		public static List<string> GetPIDs()
		{
			List<string> pids = new List<string>();
			foreach (Data data in mDatas)
			{
				if (!IsFree(data))
					pids.Add(data.BILLING_CODE_GOOGLE);
			}
			return pids;
		}

		/// <summary>
		/// Dollar prices of the paid rows.
		/// </summary>
		public static List<float> GetPrices()
		{
			List<float> prices = new List<float>();
			foreach (Data data in mDatas)
			{
				if (!IsFree(data))
					prices.Add(data.IAP_PRICE_EN);
			}
			return prices;
		}

		private static bool IsFree(Data _data)
		{
			return _data.IAP_PRICE <= 0 && _data.IAP_PRICE_EN <= 0.0f;
		}
	}
}
