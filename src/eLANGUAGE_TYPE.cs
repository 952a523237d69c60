namespace SOLVITIX
{
	/// <summary>
	/// Languages in the language popup's button order: button i is value i+1. Each value is also
	/// the language's column in the text table.
	/// </summary>
	public enum eLANGUAGE_TYPE : byte
	{
		en = 1,
		ko,
		ja,
		zh_Hans,
		zh_Hant,
		de,
		fr,
		es,
		it,
		pt,
		ru,
		th,
		vi,
		id
	}
}
