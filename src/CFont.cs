using UnityEngine;

namespace SOLVITIX
{
	public static class CFont
	{
		/// <summary>
		/// The font UITextFont shows its texts in.
		/// </summary>
		public static Font FONT { get; private set; }

		public static void Init()
		{
			FONT = Resources.Load<Font>("Font/Main");
		}
	}
}
