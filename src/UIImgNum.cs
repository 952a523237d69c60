using UnityEngine;
using UnityEngine.UI;

namespace SOLVITIX
{
	/// <summary>
	/// A number shown on the UI.
	/// </summary>
	public class UIImgNum : OBJ
	{
		[SerializeField] Text mText;

		public void Set(long _num)
		{
			mText.text = _num.ToString();
		}

		public void Set(string _num)
		{
			mText.text = _num;
		}
	}
}
