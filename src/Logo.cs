/*
 * Runs the startup window: it seeds randomness, initializes data, purchases, ads and analytics,
 * applies the saved sound settings and starts the music. A coroutine holds the logo on screen for
 * at least four real-time seconds and until that setup has finished, whichever comes later. It
 * then switches the window manager to mode selection if no mode has been chosen yet, or to the
 * menu otherwise.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

namespace SOLVITIX
{
	public class Logo : WND
	{
		[SerializeField] private GameObject mZephyr;
		[SerializeField] private AudioClip mAudioClip = null;
		private bool mIsInit = false;

		protected override void OnInit()
		{
			// The cast keeps only the low 32 bits of the tick count, so the seed differs on each
			// launch.
			Math.RandSeed((int)DateTime.Now.Ticks);

			CFont.Init();
			DataMgr.Init();
			
			Singleton<CIAP>.Instance.Init(true, "YOUR_IAP_APP_KEY", IAPData.GetPIDs().ToArray(), IAPData.GetPrices().ToArray());
			Singleton<AdsMgr>.Instance.Init();

			Flurry.Init(false, "YOUR_FLURRY_API_KEY");

			// Start reads this flag, so the logo cannot leave before setup is done.
			mIsInit = true;

			if (PlayerData.PLATFORM == ePLATFORM_TYPE.google)
				PlayerData.GameCenterLogin(null);

			mZephyr.SetActive(true);
			if (!PlayerData.FX)
				Sound.Instance.SetEffVolume(0f);
			if (!PlayerData.BGM)
				Sound.Instance.SetBgmVolume(0f);
			Sound.Instance.PlayBgm(mAudioClip);
		}

		private IEnumerator Start()
		{
			float t = Time.realtimeSinceStartup;
			StartCoroutine(GameBoost.Instance.GetConfig());
			
			// This holds for both four elapsed seconds and finished setup. The config request
			// started above runs alongside and is not waited for.
			while (Time.realtimeSinceStartup - t < 4f || !mIsInit)
				yield return null;

			GoMenu();
		}

		private void GoMenu()
		{
			if (!PlayerData.IsGameModeSelect)
			{
				Menu.ScheduleLocalNotification(false);
				WNDMgr.Instance.SetState(WNDMgr.eSTATE.MODE_SELECT);
			}
			else
			{
				Menu.ScheduleLocalNotification(true);
				WNDMgr.Instance.SetState(WNDMgr.eSTATE.MENU);
			}
		}
	}
}
