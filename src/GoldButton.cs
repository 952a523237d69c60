/*
 * Shows the player's gold count, refreshing it on start and whenever the window resumes.
 */
using UnityEngine;

namespace SOLVITIX
{
	public class GoldButton : OBJ
	{
		[SerializeField] private UIImgNum mImgNumGold;

		private void Start()
		{
			Refresh();
		}

		public override void Resume()
		{
			base.Resume();
			Refresh();
		}

		public void Refresh()
		{
			mImgNumGold.Set(PlayerData.GOLD);
		}
	}
}
