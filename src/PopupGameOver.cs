/*
 * Shows the game-over result. Init shows the score, plays a sound, then reveals the result group
 * and after it the button group, 0.3 seconds apart, keeping input locked until both are visible.
 * Menu and Retry run the callbacks given to Init. Back acts as Menu only once the buttons are
 * shown, and Hide clears IsShow.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace SOLVITIX
{
	public class PopupGameOver : OBJ
	{
        [SerializeField] RectTransform mCanvas;
        [SerializeField] GameObject mLockObj;
        [SerializeField] GameObject mResultGroup;
        [SerializeField] GameObject mButtonGroup;
        [SerializeField] Text mTextScore;

        private System.Action mOnMenu;
        private System.Action mOnRetry;

		public bool IsShow { get; private set; }

        protected override void OnFree()
        {
            this.mOnMenu = null;
            this.mOnRetry = null;
        }

        public void ResetCanvas()
        {
            // Sizes the canvas to twice the screen in each direction.
            this.mCanvas.sizeDelta = new Vector2(Screen.width * 2, Screen.height * 2);
        }

        public void Init(int _star, long _score, System.Action _onMenu, System.Action _onRetry)
        {
            IsShow = true;
            this.enabled = true;
            this.IsActive = true;
            this.mLockObj.SetActive(true);

            this.mOnMenu = _onMenu;
            this.mOnRetry = _onRetry;

            this.mTextScore.text = _score.ToString("#,#0");
            SndMgr.PlayEff(eSOUND_TYPE.FX_BARRIER_BREAK);
			this.StartCoroutine(this.UpdateShow());
        }

        private IEnumerator UpdateShow()
        {
            this.mResultGroup.SetActive(false);
            this.mButtonGroup.SetActive(false);
            // Uses real time, so the reveal proceeds even when the time scale is zero.
            yield return new WaitForSecondsRealtime(0.3f);

            this.mResultGroup.SetActive(true);
            yield return new WaitForSecondsRealtime(0.3f);

            this.mButtonGroup.SetActive(true);

            this.mLockObj.SetActive(false);
        }

		public void ClickBack()
		{
			// Back does nothing while the buttons are hidden or the lock is active, which covers
			// about the first 0.6 seconds after Init.
			if (!this.mButtonGroup.activeSelf || this.mLockObj.activeSelf)
			{
				return;
			}

			this.ClickMenu();
		}

        public void ClickMenu()
        {
            SndMgr.PlayEff(eSOUND_TYPE.FX_MARBLE_CHANGE);
			if (this.mOnMenu != null)
			{
				// The callbacks are kept after a call, so each further click runs them again.
				this.mOnMenu();
			}
        }

        public void ClickRetry()
        {
            SndMgr.PlayEff(eSOUND_TYPE.FX_MARBLE_CHANGE);
			if (this.mOnRetry != null)
			{
				this.mOnRetry();
			}
        }

        public void Hide()
        {
            IsShow = false;
            this.IsActive = false;
        }
	}
}
