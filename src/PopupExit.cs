/*
 * Exit confirmation popup. Opening it requests the middle banner ad, and Back hides that banner
 * again. Next quits through Util.Exit, and ClickMoreGame opens an external store page.
 */
using UnityEngine;

namespace SOLVITIX
{
	public class PopupExit : Popup
	{
		public void Init()
		{
			base.Init(false, null);

			Singleton<AdsMgr>.Instance.RequestBanner(AdsMgr.eBANNER_TYPE.middle);
		}

		public override void ClickBack()
		{
			base.ClickBack();
			Singleton<AdsMgr>.Instance.HideBanner(AdsMgr.eBANNER_TYPE.middle);
		}

		public override void ClickNext()
		{
			Util.Exit();
		}

		public void ClickMoreGame()
		{
            SndMgr.PlayEff(eSOUND_TYPE.FX_MARBLE_CHANGE);
			
			Application.OpenURL("\u200Bhttps://play.google.com/store/apps/dev?id=0000000000000000000".Trim('\u200B'));
		}
	}
}
