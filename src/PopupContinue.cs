/*
 * Shows the continue offer when a game ends. Init slides the panel in from above and shows the
 * gold cost. Next pays the gold, slides the panel back out and then calls the continue callback,
 * while Back calls the close callback. mLockObj blocks input during the slides, and IsContinue
 * stops both buttons from acting once a continue has begun.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace SOLVITIX
{
	public class PopupContinue : OBJ
	{
        [SerializeField] RectTransform mCanvas;
        [SerializeField] RectTransform mPanel;
        [SerializeField] GameObject mLockObj;
        [SerializeField] Text mTextNeedGold;
        [SerializeField] AnimUnity mAnimUnity;

		public bool IsShow { get; private set; }

        private bool IsContinue;
        private System.Action mOnContinue;
        private System.Action mOnClose;

        /// <summary>
        /// SPOS lies 1000 units above the centre, where the panel starts hidden. EPOS is where the
        /// panel rests while shown.
        /// </summary>
        private readonly Vector3 SPOS = new Vector3(0.0f, 1000.0f, 0.0f);
        private readonly Vector3 EPOS = new Vector3(0.0f, -50.0f, 0.0f);

        protected override void OnFree()
        {
            this.mOnContinue = null;
            this.mOnClose = null;
        }

        public void ResetCanvas()
        {
            // Sizes the canvas to twice the screen in each direction.
            this.mCanvas.sizeDelta = new Vector2(Screen.width * 2, Screen.height * 2);
        }

        public void Init(System.Action _onContinue, System.Action _onClose)
        {
            IsShow = true;
            this.enabled = true;
            this.IsActive = true;
            this.mLockObj.SetActive(true);
            this.IsContinue = false;
            this.mOnContinue = _onContinue;
            this.mOnClose = _onClose;

			int needgold = Game.Instance.GetContinueNeedGold();
			this.mTextNeedGold.text = needgold.ToString("#,#0");

            this.mPanel.gameObject.SetActive(true);
            this.mPanel.localPosition = SPOS;
            this.mAnimUnity.Speed = 0.6f;
            this.mAnimUnity.SetInteger("State", 0);
            this.mAnimUnity.Play("ui_gameover00", Vector3.zero);
            // Waits 0.8 seconds of real time before sliding the panel in, so the intro animation
            // starts first.
            this.StartCoroutine(this.UpdatePanel(0.8f, SPOS, EPOS));
        }

        /// <summary>
        /// Moves the panel over 0.3 seconds, adding FRAME_DELTA_TIME each frame. t / max_t can go
        /// past 1 on the last step, so the final position is set exactly afterwards. The lock is
        /// released after the slide in either direction.
        /// </summary>
        private IEnumerator UpdatePanel(float _delay, Vector3 _spos, Vector3 _epos)
        {
            yield return new WaitForSecondsRealtime(_delay);

            float t = 0.0f;
            float max_t = 0.3f;
            while (t < max_t)
            {
                yield return EndOfFrame;
                t += FRAME_DELTA_TIME;
                this.mPanel.localPosition = Vector3.Lerp(_spos, _epos, t / max_t);
            }

			this.mPanel.localPosition = _epos;
			this.mLockObj.SetActive(false);

            yield return null;
        }

        public void ClickBack()
        {
            // Back is ignored once a continue has started.
            if (this.IsContinue)
            {
                return;
            }

            this.mLockObj.SetActive(true);

            if (this.mOnClose != null)
            {
                this.mOnClose();
            }
            // Clears the close callback after it runs, so it runs at most once per Init.
            this.mOnClose = null;
			
			IsShow = false;
			this.IsActive = false;
        }

		public void ClickNext()
		{
            if (this.IsContinue)
            {
                return;
            }

            SndMgr.PlayEff(eSOUND_TYPE.FX_MARBLE_CHANGE);
            int needgold = Game.Instance.GetContinueNeedGold();
            // Without enough gold, opens a yes/no popup built from texts 49 to 51, whose yes opens
            // the shop. Gold is not spent and this offer stays on screen.
            if (PlayerData.GOLD < needgold)
            {
                PopupYesNo popup = PopupYesNo.Make();
                string msg = TextData.GetText(50) + "\n" + TextData.GetText(51);
                popup.Init(TextData.GetText(49), msg, () =>
                {
                    PopupShop popup_shop = PopupShop.Make();
                    popup_shop.Init();
                });

                return;
            }
            // Deducts and saves the gold before any animation starts.
            PlayerData.AddGold(-needgold);
            PlayerData.Save();

            this.IsContinue = true;
            this.mLockObj.SetActive(true);
            this.StartCoroutine(this.UpdateContinue());
		}

        private IEnumerator UpdateContinue()
        {
			// Runs the slide in reverse, from resting position back up to SPOS.
			yield return this.StartCoroutine(this.UpdatePanel(0.1f, EPOS, SPOS));

            yield return new WaitForSecondsRealtime(0.1f);
            this.mAnimUnity.SetInteger("State", 1);
            this.mAnimUnity.Play("ui_gameover01", Vector3.zero);

            yield return new WaitForSecondsRealtime(0.3f);

            // The continue callback runs once, about 0.8 seconds after the click: 0.1 delay, 0.3
            // slide, 0.1 wait and 0.3 wait.
            if (this.mOnContinue != null)
            {
                this.mOnContinue();
            }
            this.mOnContinue = null;

			IsShow = false;
			this.IsActive = false;
        }
	}
}
