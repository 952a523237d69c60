using UnityEngine;

namespace SOLVITIX
{
	/// <summary>
	/// One live instance of T. Instance returns it, creating a GameObject named after T when none
	/// lives.
	/// </summary>
	public class Singleton<T> : MonoBehaviour where T : Singleton<T>
	{
		private static T mInstance = null;

		public static T Instance
		{
			get
			{
				if (mInstance == null)
					new GameObject(typeof(T).Name).AddComponent<T>();
				return mInstance;
			}
		}

		private void Awake()
		{
			mInstance = (T)this;
			OnInit();
		}

		private void OnDestroy()
		{
			OnFree();
			if (mInstance == this)
				mInstance = null;
		}

		protected virtual void OnInit()
		{
		}

		protected virtual void OnFree()
		{
		}
	}
}
