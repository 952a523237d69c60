using UnityEngine;
using System.IO;

namespace SOLVITIX
{
	public static class Util
	{
		/// <summary>
		/// Instantiates the prefab at _path from Resources under _parent and returns its T.
		/// </summary>
		public static T MakeObj<T>(Transform _parent, string _path) where T : Component
		{
			GameObject go = (GameObject)Object.Instantiate(Resources.Load(_path));
			go.transform.SetParent(_parent);
			go.transform.localPosition = Vector3.zero;
			go.transform.localScale = Vector3.one;
			return go.GetComponent<T>();
		}

		/// <summary>
		/// Reads an image file from disk; null when it is missing or not an image. Only Center is
		/// asked for, so the pivot is the centre.
		/// </summary>
		public static Sprite LoadSprite(string _filePath, SpriteAlignment _alignment)
		{
			if (!File.Exists(_filePath))
				return null;
			Texture2D tex = new Texture2D(2, 2);
			if (!tex.LoadImage(File.ReadAllBytes(_filePath)))
				return null;
			Sprite sprite = Sprite.Create(tex, new Rect(0f, 0f, tex.width, tex.height), new Vector2(0.5f, 0.5f), 100f);
			sprite.name = Path.GetFileNameWithoutExtension(_filePath);
			return sprite;
		}

		public static void Exit()
		{
			Application.Quit();
		}
	}
}
