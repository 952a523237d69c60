using UnityEngine;

namespace SOLVITIX
{
	/// <summary>
	/// A spinner that turns one step each time UpdateRotate is called.
	/// </summary>
	public class AnimRotate : OBJ
	{
		private const float STEP_ANGLE = 5f;

		public void UpdateRotate()
		{
			SELF.Rotate(Vector3.back, STEP_ANGLE);
		}
	}
}
