/*
 * Shows a loading status line. OnFinish swaps the text, waits one second and hides the popup.
 * OnError puts the error message in place of the text and leaves the popup open.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace SOLVITIX
{
	public class PopupBalanceData : Popup
	{
		[SerializeField] Text mText;

		public void Init(System.Action _onClose)
		{
			base.Init(false, _onClose);
			this.mText.text = "밸런스 데이터 로딩 중";
		}

		private void OnFinish()
		{
			this.mText.text = "밸런스 데이터 로딩 완료";
			this.StartCoroutine(this.WaitForHide());
		}

		private IEnumerator WaitForHide()
		{
			yield return this.StartCoroutine(this.WaitForSeconds(1.0f));
			this.Hide(false);
		}

		private void OnError(string _error)
		{
			this.mText.text = _error;
		}
	}
}
