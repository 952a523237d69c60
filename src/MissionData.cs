namespace SOLVITIX
{
	/// <summary>
	/// One mission of a stage (StageData's table names it).
	/// </summary>
	public class MissionData
	{
		public eMISSION_TYPE type;
	}
}
