/*
 * Gold shop that lists every entry of the purchase table, with at most one free row paid for by
 * watching a reward video. Init clones rows from a prefab, formats prices by language and shows
 * the free row only when video ads are available. ClickBuy is invoked by a row with its index and
 * either plays the video or starts a store purchase. On success it adds gold, saves and refreshes
 * the gold display here and on the menu.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SOLVITIX
{
    public class PopupShop : Popup
    {
        private const float LIST_SY = 245.0f;

        private const float LIST_OFFSET_Y = 85.0f;

        [SerializeField]
        private GoldButton mGoldButton;

        [SerializeField]
        private RectTransform mPrefab;

        private System.Action mBuyCallback;

        private ShopItem mShopItemFree;

        /// <summary>
        /// Static, so it outlives the popup; it is set to the real time after every video attempt.
        /// </summary>
        private static float mShowVideoAdsRealTime = 0;

        public static PopupShop Make()
        {
            return Make<PopupShop>("PopupShop");
        }

        protected override void OnFree()
        {
            base.OnFree();

            this.mBuyCallback = null;

            this.mShopItemFree = null;
        }

        public void Init(System.Action _onBuyCallback = null)
        {
            base.Init(false, null);

            this.mBuyCallback = _onBuyCallback;

            // 리스트
            RectTransform item = this.mPrefab;

            // The prefab itself is row 0, and each row sits 85 lower, so row 2 is at y = 245 - 170
            // = 75.
            for (int i = 0, count = IAPData.MAX_CNT; i < count; i++)
            {
                if (i > 0)
                {
                    item = Instantiate(this.mPrefab);

                    item.SetParent(this.mPrefab.parent);
                }

                item.localScale = Vector3.one;

                item.localPosition = new Vector3(0.0f, LIST_SY - LIST_OFFSET_Y * i, 0.0f);

                ShopItem shopItem = item.GetComponent<ShopItem>();

                IAPData.Data data = IAPData.Get(i);

                // Korean shows the whole price with digit grouping and a won suffix; other
                // languages show the separate dollar price with two decimals. A zero price passes
                // an empty cost, which ShopItem turns into the free button.
                if (PlayerData.LANGUAGE == eLANGUAGE_TYPE.ko)
                {
                    if (data.IAP_PRICE > 0)
                    {
                        shopItem.Set(i, data.TAG_ICON, data.IAP_QTY, data.BONUS, string.Format("{0:#,#0}원", data.IAP_PRICE), this.ClickBuy);
                    }
                    else
                    {
                        shopItem.Set(i, data.TAG_ICON, data.IAP_QTY, data.BONUS, string.Empty, this.ClickBuy);
                    }
                }
                else
                {
                    if (data.IAP_PRICE > 0)
                    {
                        shopItem.Set(i, data.TAG_ICON, data.IAP_QTY, data.BONUS, string.Format("${0:N2}", data.IAP_PRICE_EN), this.ClickBuy);
                    }
                    else
                    {
                        shopItem.Set(i, data.TAG_ICON, data.IAP_QTY, data.BONUS, string.Empty, this.ClickBuy);
                    }
                }

                // A row counts as free if either price is zero; with several such rows, the last
                // one is kept.
                if (data.IAP_PRICE <= 0 || data.IAP_PRICE_EN <= 0.0f)
                {
                    this.mShopItemFree = shopItem;
                }
            }

            this.mGoldButton.Refresh();

            // The free row is shown only while the device is online and video ads are enabled.
            this.mShopItemFree.IsActive = this.CheckEnableVideoAds();
        }

        private void ClickBuy(int _idx)
        {
            IAPData.Data data = IAPData.Get(_idx);

            if (data.IAP_PRICE <= 0)
            {
                // The same check runs again when the row is tapped; if it fails, the tap does
                // nothing.
                if (this.CheckEnableVideoAds())
                {
                    PopupIndicator.Instance.Show(true);

                    Singleton<AdsMgr>.Instance.ShowRewardVideo((bool _success) =>
                    {
                        if (_success)
                        {
                            // The reward is a fixed amount from the table, not the row's quantity,
                            // and the buy callback is not called on this path.
                            PlayerData.AddGold(IAPData.FREE_BONUS_NUM);

                            PlayerData.Save();

                            this.mGoldButton.Refresh();

                            if (WNDMgr.mState == WNDMgr.eSTATE.MENU)
                                Menu.Instance.RefreshGold();
                        }

                        mShowVideoAdsRealTime = Time.realtimeSinceStartup;

                        PopupIndicator.Instance.Hide();
                    });
                }
            }
            else
            {
                Singleton<CIAP>.Instance.Purchase(data.BILLING_CODE_GOOGLE, (bool _result) =>
                {
                    if (_result)
                    {
                        PlayerData.AddGold(data.IAP_QTY);
                        PlayerData.AddAchievement(eACHIEVEMENT_TYPE.BUY_GOLD, data.IAP_QTY);

                        PlayerData.Save();

                        this.mGoldButton.Refresh();

                        // The menu's gold label is refreshed only while the menu screen is the
                        // current state.
                        if (WNDMgr.mState == WNDMgr.eSTATE.MENU)
                            Menu.Instance.RefreshGold();

                        if (this.mBuyCallback != null)
                            this.mBuyCallback();
                    }
                });
            }
        }

        private bool CheckEnableVideoAds()
        {
            return NativeUtil.Instance.IsInternetConnected() && Singleton<AdsMgr>.Instance.IsEnableVideoAds;
        }
    }
}
