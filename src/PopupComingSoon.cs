/*
 * Its back action does nothing, so it closes only through Next, which turns the closing animation
 * off first.
 */
namespace SOLVITIX
{
	public class PopupComingSoon : Popup
	{
		public void Init(System.Action _onClose)
		{
			base.Init(true, _onClose);
		}

		public override void ClickBack()
		{
		}

		public override void ClickNext()
		{
			this.IsEnableAnimating = false;
			base.ClickBack();
		}
	}
}
