/*
 * Two platform kinds: device, value 0, and google, value 1.
 */
namespace SOLVITIX
{
	public enum ePLATFORM_TYPE
	{
		device,
		google
	}
}
