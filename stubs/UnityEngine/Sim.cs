// Part of a small stand-in for the Unity engine, not Unity itself: the frame loop (not a Unity API).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
	public static class Sim
	{
		public static readonly List<string> Log = new List<string>();
		public static readonly List<string> OpenedUrls = new List<string>();
		public static bool QuitRequested;
		internal static readonly List<Transform> sRoots = new List<Transform>();
		internal static readonly List<Coroutine> sRoutines = new List<Coroutine>();
		internal static readonly List<Object> sDestroy = new List<Object>();

		// Destroys the scene and starts afresh on a data folder.
		public static void Reset(string _dataPath)
		{
			while (sRoots.Count > 0)
				Object.DestroyImmediate(sRoots[0].mGO);
			sRoutines.Clear();
			sDestroy.Clear();
			Resources.sCache.Clear();
			Input.sKeyUp = KeyCode.None;
			Input.sDown = Input.sHeld = Input.sUp = false;
			Input.mousePosition = Vector3.zero;
			Time.frameCount = 0;
			Time.sTime = Time.sReal = 0;
			Time.timeScale = 1f;
			Log.Clear();
			OpenedUrls.Clear();
			QuitRequested = false;
			Application.persistentDataPath = _dataPath;
			Directory.CreateDirectory(_dataPath);
			PlayerPrefs.Load();
			EventSystem.current = null;
			Camera.main = null;
		}

		// One frame: Start, Update, coroutines, end-of-frame destroys, then time moves on 1/60 s.
		public static void Step()
		{
			List<MonoBehaviour> all = Scene<MonoBehaviour>();
			foreach (MonoBehaviour m in all)
				if (!m.mStarted && Live(m))
				{
					m.mStarted = true;
					if (m.Send("Start") is IEnumerator e)
						m.StartCoroutine(e);
				}
			// Only Start, Update and coroutines run in a frame. LateUpdate and FixedUpdate are
			// never sent, unlike Unity's player loop.
			foreach (MonoBehaviour m in all)
				if (m.mStarted && Live(m))
					m.Send("Update");
			foreach (Coroutine c in sRoutines.ToArray())
				if (!c.mDone && c.Ready)
					c.Run();
			sRoutines.RemoveAll(c => c.mDone);
			while (sDestroy.Count > 0)
			{
				Object[] list = sDestroy.ToArray();
				sDestroy.Clear();
				foreach (Object o in list)
					Object.DestroyImmediate(o);
			}
			Time.frameCount++;
			Time.sTime += Time.timeScale / 60.0;
			Time.sReal += 1 / 60.0;
		}

		static bool Live(MonoBehaviour _m) => !_m.mDead && _m.mAwoken && _m.enabled && _m.mGO.activeInHierarchy;

		public static void Run(float _seconds)
		{
			for (int i = (int)Math.Ceiling(_seconds * 60.0 - 1e-3); i > 0; i--)
				Step();
		}

		public static void KeyUp(KeyCode _key)
		{
			Input.sKeyUp = _key;
			Step();
			Input.sKeyUp = KeyCode.None;
		}

		public static void Tap(float _x, float _y)
		{
			Pointer(_x, _y, true, true, false);
			Pointer(_x, _y, false, false, true);
		}

		// Down at (x,y), moves 10 px a frame to (x, y+dy), up there.
		public static void Drag(float _x, float _y, float _dy)
		{
			Pointer(_x, _y, true, true, false);
			for (float d = 10f; d < Math.Abs(_dy) + 10f; d += 10f)
				Pointer(_x, _y + Math.Sign(_dy) * Math.Min(d, Math.Abs(_dy)), false, true, false);
			Pointer(_x, _y + _dy, false, false, true);
		}

		static void Pointer(float _x, float _y, bool _down, bool _held, bool _up)
		{
			Input.mousePosition = new Vector3(_x, _y, 0f);
			Input.sDown = _down;
			Input.sHeld = _held;
			Input.sUp = _up;
			Step();
			Input.sDown = Input.sUp = false;
		}

		static List<T> Scene<T>() => sRoots.ToArray().SelectMany(t => t.mGO.Tree(true)).SelectMany(g => g.mComps).OfType<T>().ToList();
		public static List<T> FindAll<T>() where T : Component => Scene<T>();
		public static GameObject Find(string _name) => sRoots.ToArray().SelectMany(t => t.mGO.Tree(true)).FirstOrDefault(g => g.name == _name);

		public static string Describe(GameObject _root = null)
		{
			StringBuilder sb = new StringBuilder();
			foreach (Transform t in _root is null ? sRoots.Where(r => r.mGO.mActive) : new[] { _root.mT })
				Describe(t.mGO, 0, sb);
			return sb.ToString();
		}

		static void Describe(GameObject _g, int _depth, StringBuilder _sb)
		{
			_sb.Append(' ', _depth * 2).Append(_g.name);
			string sep = ": ";
			foreach (Component c in _g.mComps.Skip(1))
			{
				_sb.Append(sep).Append(c.GetType().Name).Append(Show(c));
				sep = ", ";
			}
			if (_g.GetComponent<SpriteRenderer>() != null)
			{
				Vector3 p = Camera.ToScreen(_g.mT.position);
				_sb.Append(" px=(").Append(Mathf.RoundToInt(p.x)).Append(',').Append(Mathf.RoundToInt(p.y)).Append(')');
			}
			_sb.Append('\n');
			foreach (Transform t in _g.mT.mChildren)
				if (t.mGO.mActive)
					Describe(t.mGO, _depth + 1, _sb);
		}

		static string Show(Component _c)
		{
			switch (_c)
			{
				case Text t: return Quote(t.text) + Tint(t.color);
				case TextMesh t: return Quote(t.text) + Tint(t.color);
				case Image i: return Name(i.sprite) + Tint(i.color);
				case SpriteRenderer r: return Name(r.sprite) + Tint(r.color);
				case tk2dSlicedSprite s: return (s.spriteName == null ? "" : " sprite=" + s.spriteName) + Tint(s.color);
				case AudioSource a: return " clip=" + (a.clip != null ? a.clip.name : "none") + " vol=" + a.volume.ToString("0.##", CultureInfo.InvariantCulture)
					+ (a.isPlaying ? " playing" : " stopped") + (a.loop ? " loop" : "");
				case Animator a: return a.mState == null ? "" : " state=" + a.mState;
				default: return "";
			}
		}

		static string Quote(string _text) => " \"" + (_text ?? "").Replace("\r", "").Replace("\n", "\\n") + "\"";
		static string Name(Sprite _s) => _s != null ? " sprite=" + _s.name : "";
		static string Tint(Color _c) => _c.r == 1f && _c.g == 1f && _c.b == 1f && _c.a == 1f ? "" : " color=" + _c;
	}
}
