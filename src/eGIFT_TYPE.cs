namespace SOLVITIX
{
	/// <summary>
	/// A daily gift: gold or one of the items (same names as eITEM_TYPE).
	/// </summary>
	public enum eGIFT_TYPE
	{
		GOLD,
		LOCKON,
		BOMB,
		METEO
	}
}
