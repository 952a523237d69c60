/*
 * Shows two terms texts and waits for both boxes to be checked. OnInit loads both texts from
 * resources and clears the checks, and Start sizes each scroll content to its text plus a 10-unit
 * margin. When both boxes are checked, the acceptance is stored in PlayerPrefs and the window
 * manager moves to the logo state after a 0.1 second real-time delay.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SOLVITIX
{
    public class TermsUse : WND
    {
        [SerializeField]
        private RectTransform[] mContents;

        [SerializeField]
        private Text[] mTexts;

        [SerializeField]
        private GameObject[] mCheckers;

        private bool IsNext;

        protected override void OnInit()
        {
            TextAsset textObj = (TextAsset)Resources.Load("Data/Terms_Use", typeof(TextAsset));

            this.mTexts[0].text = textObj.text;

            textObj = (TextAsset)Resources.Load("Data/Terms_Person", typeof(TextAsset));

            this.mTexts[1].text = textObj.text;

            for (int i = 0; i < this.mCheckers.Length; i++)
            {
                this.mCheckers[i].SetActive(false);
            }
        }

        private void Start()
        {
            Vector2 size = this.mContents[0].sizeDelta;

            size.y = this.mTexts[0].preferredHeight + 10.0f;

            this.mContents[0].sizeDelta = size;

            size = this.mContents[1].sizeDelta;

            size.y = this.mTexts[1].preferredHeight + 10.0f;

            this.mContents[1].sizeDelta = size;
        }

        protected override void OnFree()
        {
            base.OnFree();

            Resources.UnloadUnusedAssets();
        }

        /// <summary>
        /// Back exits the application instead of closing the screen.
        /// </summary>
        public override void ClickBack()
        {
            Util.Exit();
        }

        public void ClickButton(int _idx)
        {
            // Once both boxes are checked, further taps are ignored so a toggle cannot undo the
            // accepted state or schedule the switch twice.
            if (this.IsNext)
                return;

            this.mCheckers[_idx].SetActive(!this.mCheckers[_idx].activeSelf);

            if (this.mCheckers[0].activeSelf && this.mCheckers[1].activeSelf)
            {
                this.IsNext = true;

                PlayerPrefs.SetInt("terms_use", 1);

                StartCoroutine(this.WaitForDelayRealtime(0.1f, delegate()
                {
                    Singleton<WNDMgr>.Instance.SetState(WNDMgr.eSTATE.LOGO);
                }));
            }
        }
    }
}
