/*
 * One selectable language entry. Set stores an id and a click callback and points the label at
 * localized text LOCALIZING_START_IDX plus the id. A click plays a sound and passes the id to the
 * callback. IsCheck shows or hides the check mark.
 */
using System;
using UnityEngine;

namespace SOLVITIX
{
    public class LanguageButton : OBJ
    {
        private const int LOCALIZING_START_IDX = 22;

        [SerializeField] UITextFont mUITextFont;
        [SerializeField] GameObject mCheckObj;

        public int ID { get; private set; }

        private System.Action<int> mOnClick;

        public bool IsCheck
        {
            get { return this.mCheckObj.activeSelf; }
            set { this.mCheckObj.SetActive(value); }
        }

        protected override void OnFree()
        {
            base.OnFree();
            // Drops the callback on release, so the freed button no longer calls its previous
            // owner.
            this.mOnClick = null;
        }

        public void Set(int _id, bool _check, System.Action<int> _onClick)
        {
            this.ID = _id;
            this.mOnClick = _onClick;
            // Offsets the text id, so id 0 shows text 22 and id 3 shows text 25.
            this.mUITextFont.ID = LOCALIZING_START_IDX + _id;
            this.mCheckObj.SetActive(_check);
        }

        public void Refresh()
        {
            this.mUITextFont.Refresh();
        }

        public void OnClick()
        {
            SndMgr.PlayEff(eSOUND_TYPE.FX_MARBLE_CHANGE);
            if (this.mOnClick != null)
            {
                this.mOnClick(this.ID);
            }
        }
    }
}
