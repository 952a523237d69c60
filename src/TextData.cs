using System.Collections.Generic;

namespace SOLVITIX
{
	/// <summary>
	/// Texts from "Data/Text": the id, then one column a language in eLANGUAGE_TYPE order (en
	/// first). An empty or missing column falls back to English; "\n" in the file is a line break.
	/// </summary>
	public static class TextData
	{
		private const int LANGUAGE_TITLE_ID = 36;

		private static Dictionary<int, string[]> mTexts = new Dictionary<int, string[]>();

		private static eLANGUAGE_TYPE mLanguage = eLANGUAGE_TYPE.en;

		public static void Load(eLANGUAGE_TYPE _language)
		{
			mLanguage = _language;
			mTexts.Clear();
			foreach (string[] row in DataMgr.LoadTable("Data/Text"))
				mTexts[int.Parse(row[0])] = row;
		}

		/// <summary>
		/// The text in the loaded language; empty for an unknown id.
		/// </summary>
		public static string GetText(int _id)
		{
			return Get(_id, mLanguage);
		}

		/// <summary>
		/// The language popup's title written in _language (the preview of a choice).
		/// </summary>
		public static string GetLanguageText(eLANGUAGE_TYPE _language)
		{
			return Get(LANGUAGE_TITLE_ID, _language);
		}

		private static string Get(int _id, eLANGUAGE_TYPE _language)
		{
			string[] row;
			if (!mTexts.TryGetValue(_id, out row))
				return string.Empty;
			int col = (int)_language;
			string text = col < row.Length && row[col].Length > 0 ? row[col] : row[(int)eLANGUAGE_TYPE.en];
			return text.Replace("\\n", "\n");
		}
	}
}
