using UnityEngine;
using UnityEngine.UI;

namespace SOLVITIX
{
	/// <summary>
	/// Text in the game's font. A positive mID shows that text id in the current language.
	/// </summary>
	public class UITextFont : OBJ
	{
		[SerializeField] Text mText;
		[SerializeField] int mID;

		protected override void OnInit()
		{
			base.OnInit();
			mText.font = CFont.FONT;
			Refresh();
		}

		public string TEXT
		{
			get { return mText.text; }
			set { mText.text = value; }
		}

		public int ID
		{
			get { return mID; }
			set
			{
				mID = value;
				Refresh();
			}
		}

		/// <summary>
		/// Reads the text of ID again, after a language change.
		/// </summary>
		public void Refresh()
		{
			if (mID > 0)
				mText.text = TextData.GetText(mID);
		}

		public float WIDTH
		{
			get { return mText.preferredWidth; }
		}

		public float HEIGHT
		{
			get { return mText.preferredHeight; }
		}

		public Vector3 POS
		{
			get { return SELF.localPosition; }
			set { SELF.localPosition = value; }
		}

		public float ALPHA
		{
			get { return mText.color.a; }
			set
			{
				Color c = mText.color;
				c.a = value;
				mText.color = c;
			}
		}
	}
}
