/*
 * Result popup shown after a stage is cleared, with stars, score, gold and clear time, and with
 * menu, retry and next actions handed in by the caller. Init stores the three callbacks and fills
 * the view. Each button plays a click sound and runs its callback if one was given. Back acts as
 * the menu button, and the next button is shown only when a next callback is supplied.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SOLVITIX
{
    public class PopupStageClear : Popup
    {
        [SerializeField]
        private Image[] mImgStars;

        [SerializeField]
        private UIImgNum mImgNumScore;

        [SerializeField]
        private UIImgNum mImgNumTimeMin;

        [SerializeField]
        private UIImgNum mImgNumTimeSec;

        [SerializeField]
        private UIImgNum mImgNumGold;

        [SerializeField]
        private GameObject mNextButton;

        private System.Action mOnMenu;

        private System.Action mOnRetry;

        private System.Action mOnNext;

        protected override void OnFree()
        {
            base.OnFree();

            this.mOnMenu = null;

            this.mOnRetry = null;

            this.mOnNext = null;
        }

        public void Init(int _star, long _score, int _time, int _gold, System.Action _onMenu, System.Action _onRetry, System.Action _onNext)
        {
            base.Init(false, null);

            this.mOnMenu = _onMenu;

            this.mOnRetry = _onRetry;

            this.mOnNext = _onNext;

            // 별
            for (int i = 0; i < this.mImgStars.Length; i++)
            {
                // Stars below the count are white and the rest gray; with 2 stars and three
                // images, only the last is gray.
                if (i < _star)
                {
                    this.mImgStars[i].color = Color.white;
                }
                else
                {
                    this.mImgStars[i].color = Color.gray;
                }
            }

            // 점수
            this.mImgNumScore.Set(_score);

            // 골드
            this.mImgNumGold.Set(_gold);

            // 시간 (60분 이상이면 60분으로 표시)
            if (_time < 60 * 60)
            {
                // Time is in seconds, so 125 shows as 02 and 05; values of 3600 or more show as 60
                // and 00.
                this.mImgNumTimeMin.Set(string.Format("{0:D2}", _time / 60));

                this.mImgNumTimeSec.Set(string.Format("{0:D2}", _time % 60));
            }
            else
            {
                this.mImgNumTimeMin.Set("60");
                this.mImgNumTimeSec.Set("00");
            }

            // 다음 버튼
            if (_onNext == null)
            {
                // A null next callback hides the button, so ClickNext would have nothing to run.
                this.mNextButton.SetActive(false);
            }
            else
            {
                this.mNextButton.SetActive(true);
            }
        }

        protected override void OnShow()
        {
            // Plays the clear tune on the background music channel when the popup opens.
            SndMgr.PlayBgm(eSOUND_TYPE.BG_MISSION_COMPLETE, false);
        }

        public override void ClickBack()
        {
            // Back skips the base close and runs the menu callback, the same as the menu button.
            this.ClickMenu();
        }

        public void ClickMenu()
        {
            SndMgr.PlayEff(eSOUND_TYPE.FX_MARBLE_CHANGE);

            if (this.mOnMenu != null)
                this.mOnMenu();
        }

        public void ClickRetry()
        {
            SndMgr.PlayEff(eSOUND_TYPE.FX_MARBLE_CHANGE);

            if (this.mOnRetry != null)
                this.mOnRetry();
        }

        public override void ClickNext()
        {
            SndMgr.PlayEff(eSOUND_TYPE.FX_MARBLE_CHANGE);

            if (this.mOnNext != null)
                this.mOnNext();
        }
    }
}
