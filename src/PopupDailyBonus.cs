/*
 * Shows one daily gift: its icon and name come from DailyGiftData for the gift type, and the count
 * is shown as "x" plus the number, so 3 becomes "x3".
 */
using UnityEngine;
using UnityEngine.UI;

namespace SOLVITIX
{
	public class PopupDailyBonus : Popup
	{
        [SerializeField] Image mImgItemIcon;
        [SerializeField] UITextFont mTextItemName;
        [SerializeField] UITextFont mTextItemNum;

		public void Init(eGIFT_TYPE _giftType, int _cnt, System.Action _onClose)
		{
			base.Init(false, _onClose);

            this.mImgItemIcon.sprite = DailyGiftData.GetIcon(_giftType);
            this.mTextItemName.TEXT = DailyGiftData.GetName(_giftType);
            this.mTextItemNum.TEXT = string.Format("x{0}", _cnt);
		}
	}
}
