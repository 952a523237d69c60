/*
 * Singleton loading overlay with two looks, chosen by the type passed to Show. Type 0 spins a set
 * of rotators every frame. Any other type shows one of two tutorial groups, alternating between
 * calls, moves a finger between two heights over half a second and cycles trailing dots on the
 * label. The instance is created from a resource on first access, registers itself in OnInit and
 * starts hidden. IsShowing is static, so other code can check the overlay without touching the
 * instance.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SOLVITIX
{
    public class PopupLoading : OBJ
    {
        private static PopupLoading mInst = null;

        /// <summary>
        /// Static, so the tutorial group alternates 0, 1, 0 each time a non-zero type is shown.
        /// </summary>
        private static int mGroupIndex = 0;

        private static string[] TEXT_LOADINGS = new string[] { "NOW LOADING", "NOW LOADING.", "NOW LOADING..", "NOW LOADING..." };

        [SerializeField]
        private GameObject[] mTypeGroups;

        [SerializeField]
        private GameObject[] mTutoGroups;

        [SerializeField]
        private Transform mFinger;

        [SerializeField]
        private Text mTextLoading;

        [SerializeField]
        private AnimRotate[] mAnimRotates;

        private int mType;

        private float mFingerSy;

        private float mFingerEy;

        private float mFingerTime;

        public static PopupLoading Instance
        {
            get
            {
                if (mInst == null)
                {
                    // Loaded on first use; OnInit also assigns mInst and hides the overlay.
                    GameObject obj = (GameObject)Instantiate(Resources.Load("Popup/PopupLoading"));

                    mInst = obj.GetComponent<PopupLoading>();
                }

                return mInst;
            }
        }

        public static bool IsShowing { get; private set; }

        protected override void OnInit()
        {
            base.OnInit();

            mInst = this;

            this.Hide();
        }

        protected override void OnFree()
        {
            base.OnFree();

            mInst = null;
        }

        public void Show(int _type)
        {
            IsShowing = true;

            this.IsActive = true;

            this.mType = _type;

            if (_type == 0)
            {
                this.mTypeGroups[0].SetActive(true);
                this.mTypeGroups[1].SetActive(false);
            }
            else
            {
                this.mTypeGroups[0].SetActive(false);
                this.mTypeGroups[1].SetActive(true);

                for (int i = 0; i < this.mTutoGroups.Length; i++)
                {
                    this.mTutoGroups[i].SetActive(i == mGroupIndex);
                }

                // Zero marks the animation start as pending; Update replaces it with the real time
                // on its first frame.
                this.mFingerTime = 0.0f;

                // Group 0 moves the finger up from -45 to 155, and group 1 moves it back down.
                if (mGroupIndex == 0)
                {
                    this.mFingerSy = -45.0f;
                    this.mFingerEy = 155.0f;
                }
                else
                {
                    this.mFingerSy = 155.0f;
                    this.mFingerEy = -45.0f;
                }

                mGroupIndex += 1;
                if (mGroupIndex > 1)
                    mGroupIndex = 0;
            }
        }

        public void Hide()
        {
            this.StopAllCoroutines();

            IsShowing = false; 

            this.IsActive = false;
        }

        private void Update()
        {
            if (!IsShowing)
                return;

            if (this.mType == 0)
            {
                for (int i = 0; i < this.mAnimRotates.Length; i++)
                {
                    this.mAnimRotates[i].UpdateRotate();
                }
            }
            else
            {
                if (this.mFingerTime <= 0.0f)
                {
                    this.mFingerTime = Time.realtimeSinceStartup;
                }

                // Real time keeps the motion independent of timeScale; 0.25 seconds in gives a
                // rate of 0.5 and a y halfway between the ends.
                float rate = (Time.realtimeSinceStartup - this.mFingerTime) / 0.5f;

                if (rate <= 0.0f)
                {
                    rate = 0.0f;
                }
                else if (rate >= 1.0f)
                {
                    rate = 1.0f;
                }

                Vector3 pos = this.mFinger.localPosition;

                pos.y = Mathf.Lerp(this.mFingerSy, this.mFingerEy, rate);

                this.mFinger.localPosition = pos;

                // frameCount % 12 runs from 0 to 11, and dividing by 3 gives 0 to 3, so each dot
                // count lasts three frames; frame 10 picks index 3.
                this.mTextLoading.text = TEXT_LOADINGS[((Time.frameCount % 12) / 3)];
            }
        }
    }
}
