// Part of a small stand-in for the Unity engine, not Unity itself: audio, animator, canvas, renderers, camera.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	// State only; a clip plays for its length in real time unless it loops.
	public class AudioSource : Behaviour
	{
		[SerializeField] AudioClip m_Clip;
		[SerializeField] float m_Volume = 1f;
		[SerializeField] bool m_Loop;
		bool mPlaying;
		double mEnd, mShotEnd;

		public AudioClip clip { get => m_Clip; set => m_Clip = value; }
		public float volume { get => m_Volume; set => m_Volume = Mathf.Clamp01(value); }
		public bool loop { get => m_Loop; set => m_Loop = value; }
		public bool isPlaying => mPlaying && m_Clip != null && (m_Loop || Time.sReal < mEnd) || Time.sReal < mShotEnd;

		public void Play()
		{
			mPlaying = true;
			mEnd = Time.sReal + (m_Clip != null ? m_Clip.length : 0f);
		}

		public void Stop()
		{
			mPlaying = false;
			mShotEnd = 0;
		}

		public void PlayOneShot(AudioClip _clip)
		{
			if (_clip != null)
				mShotEnd = Math.Max(mShotEnd, Time.sReal + _clip.length);
		}
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, int> mInts = new Dictionary<string, int>();
		internal string mState;

		public float speed { get; set; } = 1f;
		/// <summary>
		/// Parameters are only stored here and no transition runs, unlike Unity, where they drive
		/// the state machine.
		/// </summary>
		public void SetInteger(string _name, int _value) => mInts[_name] = _value;
		public void Play(string _state) => mState = _state;
	}

	public class Canvas : Behaviour
	{
		[SerializeField] int m_SortingOrder;

		public int sortingOrder { get => m_SortingOrder; set => m_SortingOrder = value; }
	}

	public class SpriteRenderer : Component
	{
		[SerializeField] Sprite m_Sprite;
		[SerializeField] Color m_Color = Color.white;

		public Sprite sprite { get => m_Sprite; set => m_Sprite = value; }
		public Color color { get => m_Color; set => m_Color = value; }
	}

	public class TextMesh : Component
	{
		[SerializeField] string m_Text = "";
		[SerializeField] Color m_Color = Color.white;

		public string text { get => m_Text; set => m_Text = value; }
		public Color color { get => m_Color; set => m_Color = value; }
	}

	// Orthographic, 100 pixels a unit, screen centre at world 0,0, screen origin bottom-left.
	public class Camera : Behaviour
	{
		public static Camera main { get; internal set; }

		public Camera()
		{
			// The first camera built becomes main, whatever its tag; Unity gives the enabled
			// camera tagged MainCamera.
			if (main == null)
				main = this;
		}

		public Vector3 ScreenToWorldPoint(Vector3 _p) => new Vector3((_p.x - Screen.width / 2f) / 100f, (_p.y - Screen.height / 2f) / 100f, _p.z);
		internal static Vector3 ToScreen(Vector3 _p) => new Vector3(_p.x * 100f + Screen.width / 2f, _p.y * 100f + Screen.height / 2f, _p.z);
	}
}
