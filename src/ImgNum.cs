using UnityEngine;

namespace SOLVITIX
{
	/// <summary>
	/// A number shown in the world, on the stage tiles.
	/// </summary>
	public class ImgNum : OBJ
	{
		[SerializeField] TextMesh mText;

		public void Set(int _num)
		{
			mText.text = _num.ToString();
		}
	}
}
