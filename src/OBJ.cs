using UnityEngine;
using System.Collections;

namespace SOLVITIX
{
	/// <summary>
	/// Base of every window, popup and item. OnInit and OnFree run from Awake and OnDestroy.
	/// </summary>
	public class OBJ : MonoBehaviour
	{
		/// <summary>
		/// Animations that use a fixed frame step advance this much a frame.
		/// </summary>
		public const float FRAME_DELTA_TIME = 1f / 60f;

		protected static readonly WaitForEndOfFrame EndOfFrame = new WaitForEndOfFrame();

		public Transform SELF
		{
			get { return transform; }
		}

		public bool IsActive
		{
			get { return gameObject.activeSelf; }
			set { gameObject.SetActive(value); }
		}

		private void Awake()
		{
			OnInit();
		}

		private void OnDestroy()
		{
			OnFree();
		}

		protected virtual void OnInit()
		{
		}

		protected virtual void OnFree()
		{
		}

		public virtual void Pause()
		{
		}

		public virtual void Resume()
		{
		}

		public IEnumerator WaitForDelayRealtime(float _delay, System.Action _onFinish)
		{
			yield return new WaitForSecondsRealtime(_delay);
			if (_onFinish != null)
				_onFinish();
		}

		public IEnumerator WaitForSeconds(float _time)
		{
			yield return new WaitForSeconds(_time);
		}
	}
}
