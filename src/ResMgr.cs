using UnityEngine;
using System.Collections.Generic;

namespace SOLVITIX
{
	/// <summary>
	/// Caches sprites loaded from Resources until the next state change.
	/// </summary>
	public static class ResMgr
	{
		private static Dictionary<string, Sprite> mSprites = new Dictionary<string, Sprite>();

		public static Sprite LoadSprite(string _path)
		{
			Sprite sprite;
			if (!mSprites.TryGetValue(_path, out sprite))
			{
				sprite = Resources.Load<Sprite>(_path);
				mSprites[_path] = sprite;
			}
			return sprite;
		}

		public static void FreeAll()
		{
			mSprites.Clear();
		}
	}
}
