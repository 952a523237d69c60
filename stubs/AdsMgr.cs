// Stand-in for the mobile ads service (banner, interstitial and reward video ads): it keeps which
// ads are loaded or shown, prints what the player would see, and every ad plays to its end at once.
using System.Collections.Generic;
using UnityEngine;

namespace SOLVITIX
{
	public class AdsMgr : Singleton<AdsMgr>
	{
		public enum eBANNER_TYPE
		{
			middle,
		}

		public static bool IsLoadedInterstitialAd = false;
		// A test may turn it off to try a device without a ready video.
		public bool IsEnableVideoAds = true;

		// Loaded banners, true while shown.
		private Dictionary<eBANNER_TYPE, bool> mBanners = new Dictionary<eBANNER_TYPE, bool>();

		protected override void OnFree()
		{
			base.OnFree();
			IsLoadedInterstitialAd = false;
		}

		public void Init()
		{
			Debug.Log("Ads: started");
		}

		public void RequestBanner(eBANNER_TYPE _type, bool _show = true)
		{
			mBanners[_type] = _show;
			Debug.Log("Ads: banner " + _type + (_show ? " shown" : " loaded"));
		}

		public void HideBanner(eBANNER_TYPE _type)
		{
			bool shown;
			if (mBanners.TryGetValue(_type, out shown) && shown)
			{
				mBanners[_type] = false;
				Debug.Log("Ads: banner " + _type + " hidden");
			}
		}

		public void DestroyBanner(eBANNER_TYPE _type)
		{
			if (mBanners.Remove(_type))
				Debug.Log("Ads: banner " + _type + " removed");
		}

		public void RequestInterstitial()
		{
			IsLoadedInterstitialAd = true;
			Debug.Log("Ads: interstitial loaded");
		}

		public void ShowInterstitial(System.Action _onFinish)
		{
			IsLoadedInterstitialAd = false;
			Debug.Log("Ads: interstitial shown");
			_onFinish?.Invoke();
		}

		public void ShowRewardVideo(System.Action<bool> _onResult)
		{
			Debug.Log("Ads: reward video watched");
			_onResult?.Invoke(true);
		}
	}
}
