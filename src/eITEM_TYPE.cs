/*
 * Item kinds; eGIFT_TYPE repeats these names, each one value higher.
 */
namespace SOLVITIX
{
	public enum eITEM_TYPE
	{
		LOCKON,
		BOMB,
		METEO
	}
}
