/*
 * Busy indicator, created from a resource prefab the first time Instance is read. Show activates
 * it once and can hide the message. Update spins the image one degree per frame while it shows.
 * Hide deactivates it, stops its coroutines and resumes the stage-select music when the menu state
 * is active.
 */
using UnityEngine;

namespace SOLVITIX
{
    public class PopupIndicator : OBJ
    {
        #region SINGLETON
        private static PopupIndicator mInst = null;
        public static PopupIndicator Instance
        {
            get
            {
                if (mInst == null)
                {
                    GameObject go = (GameObject)Instantiate(Resources.Load("Popup/PopupIndicator"));
                    mInst = go.GetComponent<PopupIndicator>();
                }
                return mInst;
            }
        }
        #endregion

        [SerializeField] RectTransform mImg;
        [SerializeField] GameObject mTextMsg;

        public static bool IsShowing { get; private set; }

		protected override void OnInit()
		{
            base.OnInit();
            // Points the static instance at this object and resets the shared showing flag.
            mInst = this;
            IsShowing = false;
		}

        public void Show(bool _isText = true)
        {
            // A second Show while already showing is ignored, even with a different _isText.
            if (IsShowing)
            {
                return;
            }

            IsShowing = true;
            this.IsActive = true;
            this.mTextMsg.SetActive(_isText);
        }

        private void Update()
        {
            if (!IsShowing)
            {
                return;
            }

            this.mImg.Rotate(Vector3.back, 1.0f);
        }

        public void Hide()
        {
            IsShowing = false;
            this.StopAllCoroutines();
            this.IsActive = false;

            if (WNDMgr.mState == WNDMgr.eSTATE.MENU)
            {
                SndMgr.ResumeBgm(eSOUND_TYPE.BG_STAGE_SELECT);
            }
        }
    }
}
