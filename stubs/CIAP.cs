// Stand-in for the in-app billing service: it knows the products and prices given to Init and
// answers every purchase unpaid; only a test's own call may set IsPaidForTest to make it answer paid.
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace SOLVITIX
{
	public class CIAP : Singleton<CIAP>
	{
		// Set by tests only, never by game code.
		public bool IsPaidForTest = false;

		private Dictionary<string, float> mPrices = new Dictionary<string, float>();

		public void Init(bool _isDebug, string _key, string[] _pids, float[] _prices)
		{
			mPrices.Clear();
			for (int i = 0; i < _pids.Length; ++i)
				mPrices[_pids[i]] = _prices[i];
			Debug.Log("IAP: " + mPrices.Count + " products ready");
		}

		public void Purchase(string _pid, System.Action<bool> _onResult)
		{
			float price;
			bool paid = false;
			if (!mPrices.TryGetValue(_pid, out price))
			{
				Debug.Log("IAP: purchase of " + _pid + " refused (unknown product)");
			}
			else if (!IsPaidForTest)
			{
				Debug.Log("IAP: purchase of " + _pid + " refused (not paid)");
			}
			else
			{
				paid = true;
				Debug.Log("IAP: purchase of " + _pid + " paid $" + price.ToString("0.00", CultureInfo.InvariantCulture));
			}
			_onResult?.Invoke(paid);
		}
	}
}
