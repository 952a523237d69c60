using UnityEngine;
using System.Collections;

namespace SOLVITIX
{
	/// <summary>
	/// A window pushed above the current state. Hiding pops and destroys it, then runs mOnClose.
	/// </summary>
	public class Popup : WND
	{
		private const float HIDE_TIME = 0.2f;

		protected System.Action mOnClose;

		public bool IsEnableAnimating { get; set; }

		public static T Make<T>(string _name) where T : Popup
		{
			T popup = Util.MakeObj<T>(WNDMgr.Instance.transform, "Popup/" + _name);
			WNDMgr.Instance.PushWND(popup);
			return popup;
		}

		public void Init(bool _isAnimating, System.Action _onClose)
		{
			IsEnableAnimating = _isAnimating;
			mOnClose = _onClose;
			OnShow();
		}

		protected virtual void OnShow()
		{
		}

		/// <summary>
		/// The popup leaves the stack at once; with animating on it shrinks away before it is
		/// destroyed.
		/// </summary>
		public void Hide(bool _isAnimating = true)
		{
			WNDMgr.Instance.PopWND();
			if (_isAnimating && IsEnableAnimating)
				StartCoroutine(UpdateHide());
			else
				Close();
		}

		private IEnumerator UpdateHide()
		{
			for (float t = 0f; t < HIDE_TIME; t += Time.unscaledDeltaTime)
			{
				SELF.localScale = Vector3.one * (1f - t / HIDE_TIME);
				yield return null;
			}
			Close();
		}

		private void Close()
		{
			Destroy(gameObject);
			System.Action onClose = mOnClose;
			mOnClose = null;
			if (onClose != null)
				onClose();
		}

		public override void ClickBack()
		{
			Hide();
		}
	}
}
