/*
 * Achievement kinds the game can report; BUY_GOLD is the only one.
 */
namespace SOLVITIX
{
	public enum eACHIEVEMENT_TYPE
	{
		BUY_GOLD
	}
}
