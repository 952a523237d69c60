/*
 * Shows a short toast message, created from a prefab the first time Instance is read. Show sets
 * the text, sizes the background to fit and runs a 0.1 second fade in, a hold of _delay seconds
 * and a 0.1 second fade out, all in unscaled time, then deactivates. A new Show restarts the
 * sequence from zero alpha.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace SOLVITIX
{
    public class ToastMsg : MonoBehaviour
    {
        private const int SORTING_ORDER = 10;
        private const float BG_MAX_ALPHA = 0.5f;

        [SerializeField] Canvas mCanvas;
        [SerializeField] Image mBG;
        [SerializeField] UITextFont mUITextFont;

        private GameObject mGo;

        #region SINGLETON
        private static ToastMsg mInst = null;
        public static ToastMsg Instance
        {
            get
            {
                if (mInst == null)
                {
                    GameObject go = (GameObject)Instantiate(Resources.Load("Popup/ToastMsg"));
                    mInst = go.GetComponent<ToastMsg>();
                }
                return mInst;
            }
        }
        #endregion

        void Awake()
        {
            this.mGo = this.gameObject;
        }

        void OnDestroy()
        {
            // Clears the instance, so the next access creates a new toast.
            mInst = null;
            this.mGo = null;
        }

        public void Show(string _msg, float _delay = 1.0f)
        {
            this.mGo.SetActive(true);
            // Sets the sorting order on every Show so the toast draws at order 10.
            this.mCanvas.sortingOrder = SORTING_ORDER;
            this.mUITextFont.TEXT = _msg;
            // Pads the background by 100 in width and 50 in height, so text 300x40 gives a 400x90
            // background.
            this.mBG.GetComponent<RectTransform>().sizeDelta = new Vector2(this.mUITextFont.WIDTH + 100.0f, this.mUITextFont.HEIGHT + 50.0f);
            this.StopAllCoroutines();
            this.StartCoroutine(this.UpdateShow(_delay));
        }

        private IEnumerator UpdateShow(float _delay)
        {
            this.SetAlpha(0.0f);

            float t = 0.0f;
            float max_t = 0.1f;
            while (t < max_t)
            {
                yield return new WaitForEndOfFrame();
                // Unscaled time keeps the fade running while the time scale is zero.
                t += Time.unscaledDeltaTime;
                this.SetAlpha(Mathf.Lerp(0.0f, 1.0f, t / max_t));
            }
            
            yield return new WaitForSecondsRealtime(_delay);

            t = 0.0f;
            while (t < max_t)
            {
                yield return new WaitForEndOfFrame();
                t += Time.unscaledDeltaTime;
                this.SetAlpha(Mathf.Lerp(1.0f, 0.0f, t / max_t));
            }

            this.mGo.SetActive(false);
        }

        private void SetAlpha(float _a)
        {
            Color c = this.mBG.color;
            // Caps the background alpha at 0.5 while the text follows the full value. At _a = 0.8
            // the background is 0.5 and the text 0.8.
            c.a = _a < BG_MAX_ALPHA ? _a : BG_MAX_ALPHA;
            this.mBG.color = c;
            this.mUITextFont.ALPHA = _a;
        }
    }
}
