/*
 * Runs the stage-select screen. It lays out the stage buttons in rows of four inside a scroll
 * panel, can insert a banner row loaded from local storage above the current stage's row, and
 * routes the panel's press, release, click and scroll callbacks to hit tests against those items.
 * IsReady blocks input until the opening fade ends and any daily-gift popup closes, and IsGoGame
 * stops a stage from starting twice. Starting a stage hands the mode and stage to Game, then
 * switches the window manager to GAME. RefreshStageList runs after InitStageList has collected the
 * items, and again on each mode change.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;

namespace SOLVITIX
{
	public class Menu : WND
	{
		/// <summary>
		/// These are the banner row's size in world units. The same height is also the row pitch of
		/// the stage grid and the unit of every scroll offset.
		/// </summary>
		private const float CROSS_BANNER_WIDTH = 6.6f;
		private const float CROSS_BANNER_HEIGHT = 1.72f;
		private const float SCROLL_CELL_HEIGHT = 1.72f;
		/// <summary>
		/// Negated, this becomes the half-row drop that centers each row: a first row start of
		/// -1.72 minus 0.86 places the first row at y -2.58.
		/// </summary>
		private const float HELP_PANEL_SY = -0.86f;
		/// <summary>
		/// Start clears this flag, so a request for an interstitial is served by exactly one menu
		/// opening.
		/// </summary>
		public static bool IsShowInterstitialAd = false;

		[SerializeField] private GameObject mFreeIcon;
		[SerializeField] private GoldButton mGoldButton;
		[SerializeField] private ScrollPanel mScrollPanel;
		[SerializeField] private Transform mScrollContents;
		[SerializeField] private Transform mHelpBanner;
		[SerializeField] private Transform mCrossBanner;
		[SerializeField] private SpriteRenderer mCrossBannerImg;
		[SerializeField] private Transform mScrollGroupPrefab;
		[SerializeField] private GameObject[] mGroupBottomRights;
		[SerializeField] private GameObject[] mTopBackgrounds;
		[SerializeField] private GameObject[] mBackgrounds;
		[SerializeField] private GameObject[] mButtonModes;
		/// <summary>
		/// InitStageList fills this once, in child order. RefreshStageList consumes the items four
		/// at a time, one set per grid row.
		/// </summary>
		private List<StageScrollItem> mStageScrollItems = new List<StageScrollItem>();
		private GameBoost.BannerInfo mBannerInfo = null;
		private static float mShowVideoAdsRealTime = 0f;
		private bool IsGoGame = false;

		public static Menu Instance = null;

		/// <summary>
		/// This is the highest unlocked stage for the current mode. Only items at or below it light
		/// up on press.
		/// </summary>
		private int mCurrStage = 0;
		/// <summary>
		/// This is the scroll offset aimed at the current stage. Resume reapplies it after a popup
		/// closes.
		/// </summary>
		private float mScrollY = 0;
		/// <summary>
		/// This is the item-window start from the last scroll callback. A negative value forces
		/// recomputation, because a computed start is never below zero.
		/// </summary>
		private int mPrevScrollStart = -1;
		/// <summary>
		/// It stays false until CheckDaily runs after the opening fade, and again while the
		/// daily-gift popup is open. Every click handler checks it.
		/// </summary>
		private bool IsReady = false;

		protected override void OnInit()
		{
			base.OnInit();
			Instance = this;
			IsGoGame = false;
			IsReady = false;
			// The panel reports raw positions, and the four handlers below do their own hit
			// testing against the banners and items.
			mScrollPanel.mOnPress = OnScrollRectClickDown;
			mScrollPanel.mOnRelease = OnScrollRectClickUp;
			mScrollPanel.mOnClick = OnScrollRectClick;
			mScrollPanel.mOnScroll = OnScrollRectScroll;
			mGroupBottomRights[0].SetActive(true);
			mGroupBottomRights[1].SetActive(false);
			// This only swaps visuals. The stage layout itself comes from InitStageList in Start.
			ChangeMode(PlayerData.GameMode);
		}

		protected override void OnFree()
		{
			base.OnFree();
			Instance = null;
			if (mStageScrollItems != null)
				mStageScrollItems.Clear();
			mStageScrollItems = null;
			// The sprite and its texture are made at runtime from a file, so both are destroyed
			// explicitly. Destroying only the sprite would leave the texture in memory.
			if(mCrossBannerImg.sprite != null)
			{
				Destroy(mCrossBannerImg.sprite.texture);
				Destroy(mCrossBannerImg.sprite);
			}
			mCrossBannerImg.sprite = null;
		}

		private void Start()
		{
			RefreshGold();

			InitStageList();
			// When an interstitial is due, the fade and input unlock wait until the ad's callback
			// returns.
			if (IsShowInterstitialAd)
			{
				IsShowInterstitialAd = false;
				Singleton<AdsMgr>.Instance.ShowInterstitial(() =>
				{
					StartCoroutine(WaitForStart());
				});
			}
			else StartCoroutine(WaitForStart());

			// The free-gold icon shows only when there is a connection and a video ad is
			// available.
			mFreeIcon.SetActive(CheckEnableVideoAds());
		}

		private IEnumerator WaitForStart()
		{
			Singleton<AdsMgr>.Instance.RequestBanner(AdsMgr.eBANNER_TYPE.middle, false);
			yield return StartCoroutine(FadeObj.Instance.FadeOut());
			SndMgr.PlayBgm(eSOUND_TYPE.BG_STAGE_SELECT);
			// CheckDaily sets IsReady, so buttons respond only after the fade has finished.
			CheckDaily();
		}

		public void RefreshGold()
		{
			mGoldButton.Refresh();
		}

		public override void Resume()
		{
			base.Resume();
			mScrollPanel.SetPosY(mScrollY);
		}

		private void InitStageList()
		{
			Transform go = mScrollGroupPrefab;
			// This is the ceiling of MAX_CNT / 20. For example, 45 stages gives 2 groups plus 1
			// for the remainder, so 3.
			int scrollGroupNum = StageData.MAX_CNT / 20;
			if (StageData.MAX_CNT % 20 > 0)
				scrollGroupNum++;
			for (int i = 0; i < scrollGroupNum; ++i)
			{
				// The first group is the referenced object itself, and only the later groups are
				// clones.
				if (i > 0)
					go = Instantiate(mScrollGroupPrefab);
				go.SetParent(mScrollContents);
				go.localPosition = Vector3.zero;
				go.localScale = Vector3.one;

				StageScrollItem[] items = go.GetComponentsInChildren<StageScrollItem>();
				for (int j = 0; j < items.Length; ++j)
					mStageScrollItems.Add(items[j]);
			}
			RefreshStageList();
		}

		public void RefreshStageList()
		{
			int mode = PlayerData.GameMode;
			mCurrStage = PlayerData.GetCurrStage(mode);
			int crossIdx = -1;

			// Any previous banner is hidden and freed before a new one may be loaded, so switching
			// modes does not pile up textures.
			mCrossBannerImg.gameObject.SetActive(false);
			if(mCrossBannerImg.sprite != null)
			{
				Destroy(mCrossBannerImg.sprite.texture);
				Destroy(mCrossBannerImg.sprite);
			}
			mCrossBannerImg.sprite = null;
			// A banner row is considered only once the current stage is past the first row of
			// four.
			if (mCurrStage > 4)
			{
				mBannerInfo = GameBoost.BANNER;
				if (!string.IsNullOrEmpty(mBannerInfo.img))
				{
					mCrossBannerImg.gameObject.SetActive(true);
					Sprite sp = Util.LoadSprite(Application.persistentDataPath + "/" + mBannerInfo.img, SpriteAlignment.Center);
					if (sp == null)
					{
						mCrossBannerImg.gameObject.SetActive(false);
					}
					else
					{
						mCrossBannerImg.sprite = sp;
						// The scale stretches any image to exactly 6.6 by 1.72 units.
						mCrossBannerImg.transform.localScale = new Vector3(CROSS_BANNER_WIDTH / sp.bounds.size.x, CROSS_BANNER_HEIGHT / sp.bounds.size.y, 1f);
						// This is the row index of the current stage. The banner takes that slot,
						// which pushes the current stage's row down one. For example, stage 10
						// gives (10-1)/4 = 2, so rows 0 and 1 hold stages 1–8 and the banner sits
						// directly above the row with 9–12.
						crossIdx = (mCurrStage - 1) / 4;
					}
				}
			}

			int totalStageNum = StageData.MAX_CNT;
			// This is the ceiling of MAX_CNT / 4 rows, plus one when a banner row exists. With 100
			// stages and a banner that is 26 rows.
			int lineNum = totalStageNum / 4;
			if (totalStageNum % 4 != 0)
				lineNum++;
			if (crossIdx >= 0)
				lineNum++;
			// Near the last stages the banner slot moves up one row. crossIdx stays negative
			// whenever no banner was loaded.
			if (mCurrStage >= totalStageNum - 4)
				crossIdx--;

			int iterStageNum = 1;
			int itemIdx = 0;
			float py = -Menu.CROSS_BANNER_HEIGHT;
			float dy = -Menu.HELP_PANEL_SY;
            for (int i = 0; i < lineNum; ++i)
			{
				// The banner row consumes no items. itemIdx advances only on stage rows, so stage
				// numbers stay continuous across the gap.
				if (i == crossIdx)
					mCrossBanner.localPosition = new Vector3(0f, py - dy, 0f);
				else
				{
					int k = itemIdx * 4;
					for (int j = 0; j < 4; ++j)
					{
						// The columns sit 1.8 apart and are centered on x 0: -2.7, -0.9, 0.9, 2.7.
						mStageScrollItems[k + j].SELF.localPosition = new Vector3(-2.7f + j * 1.8f, py - dy, 0f);
						// When MAX_CNT is not a multiple of four, the last row's extra slots get
						// stage numbers above MAX_CNT, and SetScrollItem deactivates them.
						SetScrollItem(mStageScrollItems[k + j], mode, iterStageNum++);
					}
					itemIdx++;
				}
				
				py -= Menu.CROSS_BANNER_HEIGHT;
			}

			mScrollY = 0;
			
			if (mCurrStage > 4)
			{
				// Both branches put the target row one row from the top. With stage 10 and no
				// banner this is 1.72 + 2 × 1.72 = 5.16, and with the banner at row 2 the result
				// is the same.
				if (crossIdx < 0)
					mScrollY = Menu.CROSS_BANNER_HEIGHT + ((mCurrStage - 1) / 4) * Menu.CROSS_BANNER_HEIGHT;
				else
					mScrollY = Menu.CROSS_BANNER_HEIGHT + crossIdx * Menu.CROSS_BANNER_HEIGHT;
			}

			Vector2 sz = mScrollPanel.mContentSize;
			// The content height is one row of header plus one row per line, for example 1.72 + 26
			// × 1.72 = 46.44 for 26 lines.
			sz.y = Menu.CROSS_BANNER_HEIGHT + lineNum * Menu.CROSS_BANNER_HEIGHT;
			mScrollPanel.mContentSize = sz;
			// This forces OnScrollRectScroll to redo item activation for the new layout.
			mPrevScrollStart = -100;
			mScrollPanel.SetPosY(mScrollY);
		}

		private void SetScrollItem(StageScrollItem _item, int _mode, int _stage)
		{
			// Stage numbers outside 1..MAX_CNT are padding slots. They are deactivated and given
			// zero stars.
			if (_stage > 0 && _stage <= StageData.MAX_CNT)
			{
				_item.IsActive = true;
				_item.Set(_mode, _stage, StageData.GetStar(_mode, _stage, PlayerData.GetStageScore(_mode, _stage)), ClickStage);
				if (_stage <= mCurrStage)
				{
					if (_stage == mCurrStage)
						_item.PlayAnim();
				}
			}
			else
			{
				_item.IsActive = false;
				_item.Set(_mode, _stage, 0, ClickStage);
			}
		}

		public void OnScrollRectClickDown(Vector2 _pos)
		{
			float wx = 3.3f;
			float wy = 0.86f;
			// The banner hit boxes are 6.6 by 1.72, centered on the banner (half sizes 3.3 and
			// 0.86). A press on either banner highlights nothing.
			if (Math.IsInRect(_pos.x, _pos.y, mHelpBanner.position.x - wx, mHelpBanner.position.y - wy, CROSS_BANNER_WIDTH, CROSS_BANNER_HEIGHT))
				return;
            if (Math.IsInRect(_pos.x, _pos.y, mCrossBanner.position.x - wx, mCrossBanner.position.y - wy, CROSS_BANNER_WIDTH, CROSS_BANNER_HEIGHT))
                return;
			wx = 0.86f;
			wy = wx;
			int size = mStageScrollItems.Count;
			for (int i = 0; i < size; ++i)
			{
				// Each stage hit box is a 1.72-unit square centered on the item. The first item
				// that contains the point wins.
				if (Math.IsInRect(_pos.x, _pos.y, mStageScrollItems[i].SELF.position.x - wx, mStageScrollItems[i].SELF.position.y - wy, SCROLL_CELL_HEIGHT, SCROLL_CELL_HEIGHT))
				{
					// Locked stages still stop the search but give no press feedback.
					if (mStageScrollItems[i].Stage <= mCurrStage)
						mStageScrollItems[i].On();
					break;
				}
			}
		}

		public void OnScrollRectClickUp()
		{
			int size = mStageScrollItems.Count;
			for (int i = 0; i < size; ++i)
				mStageScrollItems[i].Off();
		}

		/// <summary>
		/// The help banner is checked first, then the cross banner, then the stage cells. The hit
		/// boxes match OnScrollRectClickDown.
		/// </summary>
		public void OnScrollRectClick(Vector2 _pos)
		{
			float wx = 3.3f;
			float wy = 0.86f;
			if (Math.IsInRect(_pos.x, _pos.y, mHelpBanner.position.x - wx, mHelpBanner.position.y - wy, CROSS_BANNER_WIDTH, CROSS_BANNER_HEIGHT))
				ClickHelp();
			else if (Math.IsInRect(_pos.x, _pos.y, mCrossBanner.position.x - wx, mCrossBanner.position.y - wy, CROSS_BANNER_WIDTH, CROSS_BANNER_HEIGHT))
				ClickBanner();
			else
			{
				wx = 0.86f;
				wy = wx;
				int size = mStageScrollItems.Count;
				for (int i = 0; i < size; ++i)
				{
					if (Math.IsInRect(_pos.x, _pos.y, mStageScrollItems[i].SELF.position.x - wx, mStageScrollItems[i].SELF.position.y - wy, SCROLL_CELL_HEIGHT, SCROLL_CELL_HEIGHT))
					{
						mStageScrollItems[i].OnClick();
						break;
					}
				}
			}
		}

		public void OnScrollRectScroll(Vector3 _pos)
        {
            // This is the row under the scroll offset, minus two rows of margin, clamped at 0. The
            // window spans ten rows and is converted to item indices. For example, y 5.16 gives
            // row 3, then start 1 and end 11, which activates items 4 through 43 (capped at
            // MAX_CNT).
            int start = (int)(_pos.y / Menu.CROSS_BANNER_HEIGHT) - 2;
            if (start < 0)
                start = 0;
            int end = start + 10;
            start *= 4;
            end *= 4;
            if (end > StageData.MAX_CNT)
                end = StageData.MAX_CNT;
            // Activation is rewritten only when the window start changes, not on every scroll
            // event.
            if (mPrevScrollStart != start)
            {
                for (int i = 0; i < mStageScrollItems.Count; ++i)
                {
                    if (i < start || i >= end)
						mStageScrollItems[i].IsActive = false;
                    else
						mStageScrollItems[i].IsActive = true;
                }
                mPrevScrollStart = start;
            }
        }

		private void ClickStage(int _stage)
		{
			// Clicks are ignored until the menu is ready or after a stage has already been chosen.
			if (IsGoGame || !IsReady) return;
			// A stage opens only once the stage before it has a positive score. Stage 1 is always
			// allowed.
			if (_stage > 1 && PlayerData.GetStageScore(PlayerData.GameMode, _stage - 1) <= 0)
				return;
			// This is set before the fade, so repeated taps during the fade are dropped.
			IsGoGame = true;
			FadeObj.Instance.StartFadeIn(1, () =>
			{
				GoGame(_stage);
			});
		}

		/// <summary>
		/// This is static so it can be called without a menu instance. It drops the middle banner,
		/// then sets Game's mode, stage and map name before the state switch builds the game
		/// window.
		/// </summary>
		public static void GoGame(int _stage)
		{
			Singleton<AdsMgr>.Instance.DestroyBanner(AdsMgr.eBANNER_TYPE.middle);
			Game.MODE = PlayerData.GameMode;
			Game.STAGE = _stage;
			Game.MapName = StageData.Get(Game.MODE, _stage).STAGE_ID.ToString();
			WNDMgr.Instance.SetState(WNDMgr.eSTATE.GAME);
		}

		public override void ClickBack()
		{
			if (IsGoGame || !IsReady) return;
			if (PopupIndicator.IsShowing) return;
			// Stopping the panel's coroutines halts any running scroll motion before the popup
			// opens.
			mScrollPanel.StopAllCoroutines();
			PopupExit popup = Popup.Make<PopupExit>("PopupExit");
			popup.Init();
		}

		public void ClickFreeGold()
		{
			if (!IsReady)
				return;
			SndMgr.PlayEff(eSOUND_TYPE.FX_MARBLE_CHANGE);
			if (CheckEnableVideoAds())
			{
				PopupIndicator.Instance.Show();
				// The indicator stays up until the ad reports back. Gold is granted and saved only
				// on success.
				Singleton<AdsMgr>.Instance.ShowRewardVideo((bool _success) =>
				{
					if (_success)
					{
						PlayerData.AddGold(IAPData.FREE_BONUS_NUM);
						PlayerData.Save();
						RefreshGold();
					}

					mShowVideoAdsRealTime = Time.realtimeSinceStartup;
					PopupIndicator.Instance.Hide();
				});
			}
		}

		public void ClickShare()
		{
			if (!IsReady)
				return;
			SndMgr.PlayEff(eSOUND_TYPE.FX_MARBLE_CHANGE);
			NativeUtil.Instance.ShareView("\u200Bhttps://play.google.com/store/apps/details?id=com.example.marble");
		}

		public void ClickGoldShop()
		{
			if (!IsReady)
				return;
			SndMgr.PlayEff(eSOUND_TYPE.FX_MARBLE_CHANGE);
			PopupShop popup = Popup.Make<PopupShop>("PopupShop");
			popup.Init(() =>
			{
				RefreshGold();
			});
		}

		public void ClickSetting()
		{
			if (!IsReady)
				return;
			SndMgr.PlayEff(eSOUND_TYPE.FX_MARBLE_CHANGE);
			mScrollPanel.StopAllCoroutines();
			PopupSetting popup = Popup.Make<PopupSetting>("PopupSetting");
			popup.Init(null, null);
		}

		public void ClickMultiplay()
		{
			if (!IsReady)
				return;
			SndMgr.PlayEff(eSOUND_TYPE.FX_MARBLE_CHANGE);
		}

		public void ClickLeaderboard()
		{
			if (!IsReady)
				return;
			SndMgr.PlayEff(eSOUND_TYPE.FX_MARBLE_CHANGE);
			// When not signed in, the flow signs in first, then reports scores, then opens the UI.
			// The indicator is hidden on both the success and failure paths.
			if (CGPGS.Authenticated)
			{
				PlayerData.ReportLeaderboards(CGPGS.ShowLeaderboardUI);
			}
			else
			{
				PopupIndicator.Instance.Show();
				PlayerData.GameCenterLogin((bool _success) =>
				{
					if (_success)
					{
						PlayerData.ReportLeaderboards(() =>
						{
							CGPGS.ShowLeaderboardUI();
							PopupIndicator.Instance.Hide();
						});
					}
					else PopupIndicator.Instance.Hide();
				});
			}
		}

		public void ClickAchievement()
		{
			if (!IsReady)
				return;
			SndMgr.PlayEff(eSOUND_TYPE.FX_MARBLE_CHANGE);
			if (CGPGS.Authenticated)
			{
				PlayerData.ReportAchievements(() =>
				{
					// The achievements UI opens only if the menu is still the current state when
					// reporting completes.
					if (WNDMgr.mState == WNDMgr.eSTATE.MENU)
						CGPGS.ShowAchievements();
				});
			}
			else
			{
				PopupIndicator.Instance.Show();
				PlayerData.GameCenterLogin((bool _success) =>
				{
					if (_success)
					{
						PlayerData.ReportAchievements(() =>
						{
							if (WNDMgr.mState == WNDMgr.eSTATE.MENU)
								CGPGS.ShowAchievements();
							PopupIndicator.Instance.Hide();
						});
					}
					else PopupIndicator.Instance.Hide();
				});
			}
		}

		public void ClickMoreGame()
		{
			if (!IsReady)
				return;
			SndMgr.PlayEff(eSOUND_TYPE.FX_MARBLE_CHANGE);
			Application.OpenURL("\u200Bhttps://play.google.com/store/apps/dev?id=0000000000000000000".Trim('\u200B'));
		}

		private void CheckDaily()
		{
			// LOGIN_TIME holds the ticks of the last day a gift was granted.
			System.DateTime prev = new System.DateTime(PlayerData.LOGIN_TIME);
			System.DateTime now = System.DateTime.Now;

			// Ready is set first, so the no-gift path unlocks input immediately.
			IsReady = true;
			// A stored time that is not earlier than now grants nothing. Otherwise a gift is given
			// once per calendar day, compared by year, month and day.
			if (prev.Ticks < now.Ticks)
			{
				if (prev.Year != now.Year || prev.Month != now.Month || prev.Day != now.Day)
				{
					int cnt = 0;
					eGIFT_TYPE type = DailyGiftData.GetToday(ref cnt);
					if (type == eGIFT_TYPE.GOLD)
						PlayerData.AddGold(cnt);
					else if (type == eGIFT_TYPE.LOCKON)
						PlayerData.AddItemCnt(eITEM_TYPE.LOCKON, cnt);
					else if (type == eGIFT_TYPE.BOMB)
						PlayerData.AddItemCnt(eITEM_TYPE.BOMB, cnt);
					else if (type == eGIFT_TYPE.METEO)
						PlayerData.AddItemCnt(eITEM_TYPE.METEO, cnt);
					
					// The grant is saved before the popup opens. The input lock is released only
					// by the popup's close callback.
					PlayerData.LOGIN_TIME = now.Ticks;
					PlayerData.Save();

					IsReady = false;
					PopupDailyBonus popup = Popup.Make<PopupDailyBonus>("PopupDailyBonus");
					popup.Init(type, cnt, () =>
					{
						IsReady = true;
					});

					ScheduleLocalNotification(true);
				}
			}
		}

		public static void ScheduleLocalNotification(bool _ignoreToday)
		{
			// Two daily local notifications are scheduled, with ids 1 and 2, at 13:30 and 16:30.
			// The flag is passed straight through.
			NativeUtil.Instance.ScheduleLocalNotification1Day(1, "ic_notify", TextData.GetText(1), TextData.GetText(14), 13, 30, true, _ignoreToday);
			NativeUtil.Instance.ScheduleLocalNotification1Day(2, "ic_notify", TextData.GetText(1), TextData.GetText(14), 16, 30, true, _ignoreToday);
		}

		public void ClickHelp()
		{
			if (!IsReady)
				return;
			SndMgr.PlayEff(eSOUND_TYPE.FX_MARBLE_CHANGE);
			Popup.Make<PopupHelp>("PopupHelp").Init();
		}

		public void ClickBanner()
		{
			// mBannerInfo is assigned only when a banner was considered in RefreshStageList.
			if (!string.IsNullOrEmpty(mBannerInfo.link))
				Application.OpenURL(mBannerInfo.link);
		}

		public void ClickMode(int _mode)
		{
			// The panel's coroutines are stopped before the list is rebuilt under it.
			mScrollPanel.StopAllCoroutines();
			ChangeMode(_mode);
			PlayerData.GameMode = _mode;
			RefreshStageList();
		}

		/// <summary>
		/// Mode 0 selects the first of each pair of objects, and any other mode selects the second.
		/// </summary>
		private void ChangeMode(int _mode)
		{
			if (_mode == 0)
			{
				mTopBackgrounds[0].SetActive(true);
				mTopBackgrounds[1].SetActive(false);
				mBackgrounds[0].SetActive(true);
				mBackgrounds[1].SetActive(false);
				mButtonModes[0].SetActive(true);
				mButtonModes[1].SetActive(false);
			}
			else
			{
				mTopBackgrounds[0].SetActive(false);
				mTopBackgrounds[1].SetActive(true);
				mBackgrounds[0].SetActive(false);
				mBackgrounds[1].SetActive(true);
				mButtonModes[0].SetActive(false);
				mButtonModes[1].SetActive(true);
			}
		}

		private static int InterstitialCount = 0;
		public static void CheckShowInterstitialAd(Action _onFinish = null)
		{
			// The count persists across menu instances, so one interstitial shows per
			// adshowplaycount calls. For example, at 3 the first two calls only preload and run
			// the callback, and the third shows the ad and resets the count.
			InterstitialCount++;
			if (InterstitialCount >= GameBoost.mConfigRequest.adshowplaycount)
			{
				InterstitialCount = 0;
				Singleton<AdsMgr>.Instance.ShowInterstitial(_onFinish);
			}
			else
			{
				if (!AdsMgr.IsLoadedInterstitialAd)
					Singleton<AdsMgr>.Instance.RequestInterstitial();
				if (_onFinish != null)
					_onFinish();
			}
		}

		private bool CheckEnableVideoAds()
		{
			return (NativeUtil.Instance.IsInternetConnected() && Singleton<AdsMgr>.Instance.IsEnableVideoAds);
		}
	}
}
