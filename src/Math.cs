/*
 * Static helpers: an inclusive point-in-rectangle test, a reseedable shared random generator and a
 * float absolute value.
 */
namespace SOLVITIX
{
	public static class Math
	{
		private static System.Random mRandom = new System.Random();

		public static bool IsInRect(float _x, float _y, float _rx, float _ry, float _w, float _h)
		{
			// Edges count as inside, so x = 5 passes with _rx = 0 and _w = 5.
			return _x >= _rx && _x <= _rx + _w && _y >= _ry && _y <= _ry + _h;
		}

		public static void RandSeed(int _seed)
		{
			mRandom = new System.Random(_seed);
		}

		public static float Abs(float _value)
		{
			return _value < 0f ? -_value : _value;
		}
	}
}
