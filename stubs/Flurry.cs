// Stand-in for the analytics service: starting it is all the game does with it.
using UnityEngine;

namespace SOLVITIX
{
	public static class Flurry
	{
		public static void Init(bool _isDebug, string _key)
		{
			Debug.Log("Analytics started");
		}
	}
}
