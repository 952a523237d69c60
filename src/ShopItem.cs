/*
 * One shop row that shows a tag image, a gain count, an optional bonus, and either a priced buy
 * button or a free button. Set fills the row and stores its index and click handler. OnClick plays
 * a sound and passes that index back, so one handler can serve every row.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SOLVITIX
{
    public class ShopItem : OBJ
    {
        [SerializeField]
        private Image mImgTag;

        [SerializeField]
        private Text mTextGain;

        [SerializeField]
        private Text mTextBonus;

        [SerializeField]
        private GameObject mBuyButton;

        [SerializeField]
        private Text mTextCost;

        [SerializeField]
        private GameObject mFreeButton;

        private int IDX { get; set; }

        private System.Action<int> mOnClick;

        protected override void OnFree()
        {
            base.OnFree();

            this.mImgTag.sprite = null;

            this.mOnClick = null;
        }

        public void Set(int _idx, string _tag, int _gain, int _bonus, string _cost, System.Action<int> _onClick)
        {
            this.IDX = _idx;

            this.mOnClick = _onClick;

            this.mImgTag.gameObject.SetActive(false);

            // A tag of "0" or an empty tag means no tag; otherwise the sprite loads from the Image
            // folder under that name.
            if (!string.IsNullOrEmpty(_tag) && !_tag.Equals("0"))
            {
                this.mImgTag.gameObject.SetActive(true);

                this.mImgTag.sprite = ResMgr.LoadSprite("Image/" + _tag);
            }

            this.mTextGain.text = string.Format("x{0}", _gain);

            Vector3 pos = this.mTextGain.transform.localPosition;

            // Without a bonus, the bonus text is hidden and the gain text drops to y = -10; with a
            // bonus, the gain text keeps its current height.
            if (_bonus <= 0)
            {
                this.mTextBonus.gameObject.SetActive(false);

                pos.y = -10.0f;
            }
            else
            {
                this.mTextBonus.gameObject.SetActive(true);

                this.mTextBonus.text = string.Format("{0} BONUS", _bonus);
            }

            this.mTextGain.transform.localPosition = pos;

            // Both buttons start hidden so that exactly one is shown: buy for a real price string,
            // free for an empty or "0" cost.
            this.mBuyButton.SetActive(false);

            this.mFreeButton.SetActive(false);

            if (!string.IsNullOrEmpty(_cost) && !_cost.Equals("0"))
            {
                this.mBuyButton.SetActive(true);

                this.mTextCost.text = _cost;
            }
            else
            {
                this.mFreeButton.SetActive(true);
            }
        }

        public void OnClick()
        {
            SndMgr.PlayEff(eSOUND_TYPE.FX_MARBLE_CHANGE);

            if (this.mOnClick != null)
                this.mOnClick(this.IDX);
        }
    }
}
