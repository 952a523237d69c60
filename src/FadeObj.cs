using UnityEngine;
using UnityEngine.UI;
using System.Collections;

namespace SOLVITIX
{
	/// <summary>
	/// Screen cover for state changes, loaded from Resources the first time it is used.
	/// </summary>
	public class FadeObj : OBJ
	{
		private const float FADE_OUT_TIME = 0.3f;

		[SerializeField] Image mImage;

		private static FadeObj mInst = null;
		public static FadeObj Instance
		{
			get
			{
				if (mInst == null)
				{
					GameObject go = (GameObject)Instantiate(Resources.Load("Popup/FadeObj"));
					mInst = go.GetComponent<FadeObj>();
				}
				return mInst;
			}
		}

		/// <summary>
		/// Clears the cover from opaque, then hides it.
		/// </summary>
		public IEnumerator FadeOut()
		{
			IsActive = true;
			for (float t = 0f; t < FADE_OUT_TIME; t += Time.unscaledDeltaTime)
			{
				SetAlpha(1f - t / FADE_OUT_TIME);
				yield return null;
			}
			IsActive = false;
		}

		/// <summary>
		/// Covers the screen from clear to opaque over _time seconds, then calls _onFinish.
		/// </summary>
		public void StartFadeIn(float _time, System.Action _onFinish)
		{
			IsActive = true;
			StopAllCoroutines();
			StartCoroutine(UpdateFadeIn(_time, _onFinish));
		}

		private IEnumerator UpdateFadeIn(float _time, System.Action _onFinish)
		{
			for (float t = 0f; t < _time; t += Time.unscaledDeltaTime)
			{
				SetAlpha(t / _time);
				yield return null;
			}
			SetAlpha(1f);
			if (_onFinish != null)
				_onFinish();
		}

		private void SetAlpha(float _a)
		{
			Color c = mImage.color;
			c.a = _a;
			mImage.color = c;
		}
	}
}
