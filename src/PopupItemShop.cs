/*
 * Shows one item's name, icon, gain count, description and price, and lets the player buy it with
 * gold. Init fills the view from the item table and remembers the type. ClickBuy reads the same
 * table entry again, so price and gain come from the data, not from the labels.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SOLVITIX
{
    public class PopupItemShop : Popup
    {
        [SerializeField]
        private Text mTextItemName;

        [SerializeField]
        private Image mImg;

        [SerializeField]
        private UIImgNum mImgNumGainCnt;

        [SerializeField]
        private RectTransform mContent;

        [SerializeField]
        private Text mTextItemDesc;

        [SerializeField]
        private UIImgNum mImgNumCost;

        private eITEM_TYPE mItemType;

        public void Init(eITEM_TYPE _type, System.Action _onClose)
        {
            base.Init(false, _onClose);

            this.mItemType = _type;

            ItemData.Data data = ItemData.Get(_type);

            this.mTextItemName.text = ItemData.GetName(_type);

            this.mImg.sprite = ItemData.GetIcon(_type);

            this.mImgNumGainCnt.Set(data.GAIN_CNT);

            this.mTextItemDesc.text = ItemData.GetDescription(_type);

            // The content height follows the description's preferred height plus a 10-unit margin,
            // so a 200-high description gives a 210-high content area.
            this.mContent.sizeDelta = new Vector2(this.mContent.sizeDelta.x, this.mTextItemDesc.preferredHeight + 10.0f);

            this.mImgNumCost.Set(data.ITEM_PRICE);
        }

        public void ClickBuy()
        {
            ItemData.Data data = ItemData.Get(this.mItemType);

            int itemCost = data.ITEM_PRICE;

            // With too little gold, the shop popup opens on top with no buy callback, and this
            // popup stays open; nothing is spent.
            if (PlayerData.GOLD < itemCost)
            {
                SndMgr.PlayEff(eSOUND_TYPE.FX_MARBLE_CHANGE);

                PopupShop.Make().Init(null);

                return;
            }

            // Gold is taken before the item count is added, and both are saved together before the
            // popup closes.
            PlayerData.AddGold(-itemCost);

            PlayerData.AddItemCnt(this.mItemType, data.GAIN_CNT);

            PlayerData.Save();

            this.ClickBack();
        }
    }
}
