/*
 * Confirmation popup with an optional title and message. The no callback is stored as the normal
 * close callback. The yes button swaps in the yes callback before hiding, so a single hide path
 * carries whichever answer was given.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SOLVITIX
{
    public class PopupYesNo : Popup
    {
        [SerializeField]
        private Text mTextTitle;

        [SerializeField]
        private Text mTextMsg;

        private System.Action mOnYes;

        public static PopupYesNo Make()
        {
            return Make<PopupYesNo>("PopupYesNo");
        }

        protected override void OnFree()
        {
            base.OnFree();

            this.mOnYes = null;
        }

        public void Init(string _title, string _msg, System.Action _onYes, System.Action _onNo = null)
        {
            base.Init(false, _onNo);

            this.mOnYes = _onYes;

            // An empty or null title or message hides its label instead of showing blank text.
            if (string.IsNullOrEmpty(_title))
            {
                this.mTextTitle.gameObject.SetActive(false);
            }
            else
            {
                this.mTextTitle.gameObject.SetActive(true);

                this.mTextTitle.text = _title;
            }

            if (string.IsNullOrEmpty(_msg))
            {
                this.mTextMsg.gameObject.SetActive(false);
            }
            else
            {
                this.mTextMsg.gameObject.SetActive(true);

                this.mTextMsg.text = _msg;
            }
        }

        public override void ClickNext()
        {
            SndMgr.PlayEff(eSOUND_TYPE.FX_MARBLE_CHANGE);

            // Must be set before Hide so the yes action replaces the no action.
            this.mOnClose = this.mOnYes;

            base.Hide();
        }
    }
}
