using UnityEngine;
using System.Collections;

namespace SOLVITIX
{
	/// <summary>
	/// The GAME state's window. The play field itself is not part of this layer.
	/// </summary>
	public class Game : WND
	{
		private const int CONTINUE_NEED_GOLD = 100;

		public static int MODE = 0;
		public static int STAGE = 1;
		public static string MapName = string.Empty;
		public static Game Instance = null;

		protected override void OnInit()
		{
			base.OnInit();
			Instance = this;
		}

		protected override void OnFree()
		{
			base.OnFree();
			Instance = null;
		}

		/// <summary>
		/// The screen that entered the game faded the cover in before the state change.
		/// </summary>
		private IEnumerator Start()
		{
			yield return StartCoroutine(FadeObj.Instance.FadeOut());
		}

		public int GetContinueNeedGold()
		{
			return CONTINUE_NEED_GOLD;
		}

		/// <summary>
		/// Pauses game time under the pause popup; closing it resumes, its menu button leaves.
		/// </summary>
		public override void ClickBack()
		{
			Time.timeScale = 0f;
			Popup.Make<PopupPause>("PopupPause").Init(() =>
			{
				Time.timeScale = 1f;
			}, () =>
			{
				WNDMgr.Instance.SetState(WNDMgr.eSTATE.MENU);
			});
		}
	}
}
