/*
 * Builds the help content from top to bottom: a story entry, the general help text, then 16
 * HelpItem entries. Each piece goes below the previous one, separated by OFFSET_Y, and the scroll
 * content height is set to the total at the end. Titles and messages come from text ids starting
 * at TEXT_SIDX, split at the first ']'.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace SOLVITIX
{
	public class PopupHelp : Popup
	{
        [SerializeField] RectTransform mContent;
        [SerializeField] HelpItem mHelpItemStory;
        [SerializeField] UITextFont mTextHelp;
        [SerializeField] RectTransform mPrefabItem;
        [SerializeField] Sprite mGoldengeer;
        [SerializeField] Sprite[] mTargetImgs;

		private const int TEXT_SIDX = 65;
		private const int MAX_CNT = 17;
        private const float OFFSET_Y = 50.0f;

		public void Init()
		{
			base.Init(false, null);

			float curr_y = 0.0f;

			string title = string.Empty;
			string msg = string.Empty;

            // 스토리
			this.SplitText(TEXT_SIDX, ref title, ref msg);
			this.mHelpItemStory.Set(0, title, msg, mGoldengeer, mTargetImgs);
			// y grows negative going down. A story entry 300 high gives curr_y = -350.
			curr_y += -this.mHelpItemStory.Height - OFFSET_Y;

            // 도움말
            Vector3 pos = this.mTextHelp.POS;
            pos.y = curr_y;
            this.mTextHelp.POS = pos;
            curr_y += -this.mTextHelp.HEIGHT - OFFSET_Y;

            // 항목들
            RectTransform item = this.mPrefabItem;
			// Reuses the scene item for the first entry and clones it for the other fifteen under
			// the same parent. Entries get indices 1 to 16 and texts TEXT_SIDX+1 to TEXT_SIDX+16.
			for (int i=0; i<16; ++i)
			{
                if (i > 0)
                {
                    item = Instantiate(this.mPrefabItem);
                    item.SetParent(this.mPrefabItem.parent);
                }
                item.localScale = Vector3.one;
                // Each clone starts from the template's local position, and only its y is then
                // replaced.
                item.localPosition = this.mPrefabItem.localPosition;

                pos = item.localPosition;
                pos.y = curr_y;
                item.localPosition = pos;

				this.SplitText(TEXT_SIDX + i + 1, ref title, ref msg);
                HelpItem item_help = item.GetComponent<HelpItem>();
                item_help.Set(i + 1, title, msg, mGoldengeer, mTargetImgs);
				curr_y += -item_help.Height - OFFSET_Y;				
			}

			// Sets the content height to the absolute stacked height, so the scroll range covers
			// every entry.
			this.mContent.sizeDelta = new Vector2(this.mContent.sizeDelta.x, Math.Abs(curr_y));
		}

        private void SplitText(int _idx, ref string _title, ref string _msg)
        {
            string text = TextData.GetText(_idx);
            // The title keeps everything up to and including the first ']', so "[A]text" splits
            // into "[A]" and "text". Without a ']' the title is empty and the whole string becomes
            // the message.
            int idx = text.IndexOf("]");
            if (idx >= 0)
            {
                _title = text.Remove(idx+1);
                _msg = text.Substring(idx+1);
            }
            else
            {
				_title = string.Empty;
                _msg = text;
            }
        }
	}
}
