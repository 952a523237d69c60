/*
 * Runs the application's windows. One root window per state (terms, logo, mode select, menu, game)
 * is built or replaced by a coroutine, and popup windows stack over it. PushWND pushes the windows
 * below back in Z and pauses them, and PopWND undoes the shift and resumes the new top. A separate
 * list of saved states falls back to MENU. Escape and Space/Return go to the top window, except
 * that Escape first closes the loading indicator.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

namespace SOLVITIX
{
	public class WNDMgr : Singleton<WNDMgr>
	{
		public enum eSTATE
		{
			TERMS,
			LOGO,
			MODE_SELECT,
			MENU,
			GAME
		}
		/// <summary>
		/// This is static, so it survives recreation of the manager.
		/// </summary>
		public static eSTATE mState = eSTATE.TERMS;

		[SerializeField] private GameObject mGroupEventSystem;
		
		private List<WND> mList = new List<WND>();
		private List<eSTATE> mListState = new List<eSTATE>();
		private Transform mTransform = null;
		private WND mWND = null;

		public bool IsEnableEventSystem
		{
			get
			{
				if (mGroupEventSystem != null)
					return mGroupEventSystem.activeSelf;
				return false;
			}
			set
			{
				if (mGroupEventSystem != null)
					mGroupEventSystem.SetActive(value);
			}
		}

		protected override void OnInit()
		{
			mTransform = base.transform;
			// The terms window is skipped once the stored preference records acceptance.
			if (mState == eSTATE.TERMS && PlayerPrefs.GetInt("terms_use", 0) == 1)
				mState = eSTATE.LOGO;
		}

		protected override void OnFree()
		{
			mWND = null;
			mTransform = null;
			if (mList != null)
			{
				for (int i = 0; i < mList.Count; ++i)
				{
					Object.DestroyImmediate(mList[i].gameObject);
					mList[i] = null;
				}
				mList.Clear();
			}
			mList = null;
		}

		private void Start()
		{
			int pixelDragThreshold = UnityEngine.EventSystems.EventSystem.current.pixelDragThreshold;
			// The drag threshold is scaled by screen density relative to 160 dpi. For example, 10
			// pixels at 480 dpi becomes 30. Max keeps the original when dpi reports 0.
			UnityEngine.EventSystems.EventSystem.current.pixelDragThreshold = Mathf.Max(pixelDragThreshold, (int)(pixelDragThreshold * Screen.dpi / 160f));
			
			SetState(mState);
		}

		private void Update()
		{
			if (Input.GetKeyUp(KeyCode.Escape))
			{
				if (PopupIndicator.IsShowing)
					PopupIndicator.Instance.Hide();
				else
					ClickBack();
			}
			else if (Input.GetKeyUp(KeyCode.Space) || Input.GetKeyUp(KeyCode.Return))
				ClickNext();
		}

		public void PushSaveState(eSTATE _state)
		{
			mListState.Add(_state);
		}

		/// <summary>
		/// When the list is empty, MENU is returned.
		/// </summary>
		public eSTATE GetSaveState()
		{
			if (mListState.Count <= 0)
				return eSTATE.MENU;
			return mListState[mListState.Count - 1];
		}

		public eSTATE PopSaveState()
		{
			// The bottom entry is never removed, so repeated pops keep returning it.
			if (mListState.Count > 1)
				mListState.RemoveAt(mListState.Count - 1);
			return GetSaveState();
		}

		public void ClearSaveState()
		{
			mListState.Clear();
			mListState.Add(eSTATE.MENU);
		}

		public void SetState(eSTATE _state)
		{
			// A request for the current state is ignored only once a window exists. This lets the
			// first call from Start build the initial window.
			if (mWND != null)
			{
				if (_state == mState)
					return;
			}
			
			// Entering any state up to MENU resets the saved states to just MENU.
			if (_state <= eSTATE.MENU)
				ClearSaveState();

			StartCoroutine(ChangeState(_state));
		}

		private IEnumerator ChangeState(eSTATE _state)
		{
			if (mWND != null)
			{
				if (mState == _state)
					yield break;
				// The root window is the last list entry here.
				Object.DestroyImmediate(mWND.gameObject);
				mList.RemoveAt(mList.Count - 1);
			}

			// Resources and sounds are freed before a collection and an unload of unused assets,
			// so the old window's assets can be reclaimed before the new one loads.
			ResMgr.FreeAll();
			SndMgr.Free();

			yield return StartCoroutine(WaitGC());

			// A change started in the same frame may have built its window during the wait; it gives
			// way to this later one, so only one root window stays.
			if (mWND != null)
			{
				Object.DestroyImmediate(mWND.gameObject);
				mList.Remove(mWND);
			}

			mState = _state;
			if (_state == eSTATE.TERMS)
				mWND = Util.MakeObj<WND>(mTransform, "WND/TermsUse");
			else if (_state == eSTATE.LOGO)
				mWND = Util.MakeObj<WND>(mTransform, "WND/Logo");
			else if (_state == eSTATE.MODE_SELECT)
				mWND = Util.MakeObj<WND>(mTransform, "WND/ModeSelect");
			else if (_state == eSTATE.MENU)
				mWND = Util.MakeObj<WND>(mTransform, "WND/Menu");
			else if (_state == eSTATE.GAME)
				mWND = Util.MakeObj<WND>(mTransform, "WND/Game");

			// The root window always draws at sort order 0. Pushed windows take their list
			// position.
			mWND.SORT_ORDER = 0;
			mList.Add(mWND);
		}

		private IEnumerator WaitGC()
		{
			System.GC.Collect();
			yield return Resources.UnloadUnusedAssets();
		}

		public void PushWND(WND _wnd)
		{
			int size = mList.Count;
			for (int i = 0; i < size; ++i)
			{
				// Each lower window moves 100 units back and pauses. The new window's sort order
				// equals the count before it was added, for example 1 when only the root exists.
				mList[i].Z += 100f;
				mList[i].Pause();
			}
			_wnd.SORT_ORDER = size;
			mList.Add(_wnd);
			Transform tr = _wnd.transform;
			tr.SetParent(mTransform);
			tr.SetAsLastSibling();
			tr.localPosition = Vector3.zero;
		}

		public void PopWND()
		{
			// Only the list entry is removed here.
			mList.RemoveAt(mList.Count - 1);
			int size = mList.Count;
			// This reverses the 100-unit shift from PushWND. The new top then resumes.
			for (int i = 0; i < size; ++i)
				mList[i].Z -= 100f;
			WND wnd = GetFocusWND();
			if (wnd != null)
				wnd.Resume();

			StartCoroutine(WaitGC());
		}

		public WND GetFocusWND()
		{
			if (mList.Count > 0)
				return mList[mList.Count - 1];
			return null;
		}

		public void ClickBack()
		{
			WND wnd = GetFocusWND();
			if (wnd != null)
				wnd.ClickBack();
		}

		private void ClickNext()
		{
			WND wnd = GetFocusWND();
			if (wnd != null)
				wnd.ClickNext();
		}
	}
}
