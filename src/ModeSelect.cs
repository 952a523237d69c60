/*
 * Saves the chosen mode and marks it as selected. A player with no stars fades straight into stage
 * 1; anyone else goes to the menu state.
 */
using UnityEngine;

namespace SOLVITIX
{
	public class ModeSelect : WND
	{
		public void ClickMode(int _mode)
		{
			Game.MODE = _mode;
			PlayerData.GameMode = _mode;
			PlayerData.IsGameModeSelect = true;

			if (PlayerData.GetTotalStageStar() <= 0)
			{
				Menu.ScheduleLocalNotification(false);
				FadeObj.Instance.StartFadeIn(1, ()=>{Menu.GoGame(1);});
			}
			else
			{
				Menu.ScheduleLocalNotification(true);
				Singleton<WNDMgr>.Instance.SetState(WNDMgr.eSTATE.MENU);
			}
		}
	}
}
