// Part of a small stand-in for the Unity engine, not Unity itself: runtime statics, coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}

	// Fixed 1/60 s frames.
	public static class Time
	{
		internal static double sTime, sReal;

		public static int frameCount { get; internal set; }
		public static float timeScale { get; set; } = 1f;
		public static float realtimeSinceStartup => (float)sReal;
		public static float deltaTime => timeScale / 60f;
		public static float unscaledDeltaTime => 1f / 60f;
	}

	public enum KeyCode
	{
		None = 0,
		Return = 13,
		Escape = 27,
		Space = 32
	}

	public static class Input
	{
		internal static KeyCode sKeyUp;
		internal static bool sDown, sHeld, sUp;

		// Screen pixels, origin bottom-left.
		public static Vector3 mousePosition { get; internal set; }
		public static bool GetKeyUp(KeyCode _key) => _key != KeyCode.None && _key == sKeyUp;
		/// <summary>
		/// Only button 0 ever reads as pressed or released. Unity also reports the right and middle
		/// buttons.
		/// </summary>
		public static bool GetMouseButtonDown(int _button) => _button == 0 && sDown;
		public static bool GetMouseButton(int _button) => _button == 0 && sHeld;
		public static bool GetMouseButtonUp(int _button) => _button == 0 && sUp;
	}

	public static class Screen
	{
		/// <summary>
		/// The size and density are fixed. Unity reports those of the actual display.
		/// </summary>
		public static int width => 720;
		public static int height => 1280;
		public static float dpi => 320f;
	}

	public static class Application
	{
		public static string persistentDataPath { get; internal set; } = AppContext.BaseDirectory;
		public static string version => "1.0.0";

		public static void OpenURL(string _url)
		{
			// The link is only recorded and logged, and nothing is opened, unlike Unity.
			Sim.OpenedUrls.Add(_url);
			Debug.Log("Open URL: " + _url);
		}

		public static void Quit()
		{
			// Only a flag is set and nothing stops. Unity closes the player.
			Sim.QuitRequested = true;
			Debug.Log("Application quit");
		}
	}

	// Kept in PlayerPrefs.json in persistentDataPath, written on each change.
	public static class PlayerPrefs
	{
		class Store
		{
			public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>();
			public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string>();
		}

		static Store sStore = new Store();
		static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

		internal static void Load() => sStore = File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath)) : new Store();
		public static void Save() => File.WriteAllText(FilePath, JsonSerializer.Serialize(sStore));
		public static bool HasKey(string _key) => sStore.Ints.ContainsKey(_key) || sStore.Strings.ContainsKey(_key);
		public static int GetInt(string _key, int _default = 0) => sStore.Ints.TryGetValue(_key, out int v) ? v : _default;
		public static string GetString(string _key, string _default = "") => sStore.Strings.TryGetValue(_key, out string v) ? v : _default;
		public static void SetInt(string _key, int _value) => Set(_key, () => sStore.Ints[_key] = _value);
		public static void SetString(string _key, string _value) => Set(_key, () => sStore.Strings[_key] = _value);

		static void Set(string _key, Action _put)
		{
			sStore.Ints.Remove(_key);
			sStore.Strings.Remove(_key);
			_put();
			Save();
		}
	}

	// Prints to the console and appends to Sim.Log.
	public static class Debug
	{
		public static void Log(object _message) => Write("" + _message);
		public static void LogError(object _message) => Write("Error: " + _message);

		static void Write(string _line)
		{
			Console.Out.WriteLine(_line);
			Sim.Log.Add(_line);
		}
	}

	// Public and [SerializeField] fields, as Unity's.
	public static class JsonUtility
	{
		static readonly JsonSerializerOptions sOptions = new JsonSerializerOptions { TypeInfoResolver = new DefaultJsonTypeInfoResolver { Modifiers = { UseFields } } };

		public static string ToJson(object _obj) => JsonSerializer.Serialize(_obj, _obj.GetType(), sOptions);
		public static T FromJson<T>(string _json) => JsonSerializer.Deserialize<T>(_json, sOptions);

		static void UseFields(JsonTypeInfo _info)
		{
			if (_info.Kind != JsonTypeInfoKind.Object)
				return;
			_info.Properties.Clear();
			foreach (FieldInfo f in Object.Fields(_info.Type))
			{
				JsonPropertyInfo p = _info.CreateJsonPropertyInfo(f.FieldType, f.Name);
				p.Get = f.GetValue;
				p.Set = f.SetValue;
				_info.Properties.Add(p);
			}
		}
	}

	public class YieldInstruction
	{
	}

	/// <summary>
	/// A coroutine yielding this resumes in the next frame's coroutine pass. Unity resumes it at
	/// the end of the same frame.
	/// </summary>
	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	public sealed class AsyncOperation : YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float mSeconds;

		public WaitForSeconds(float _seconds) => mSeconds = _seconds;
	}

	public sealed class WaitForSecondsRealtime : YieldInstruction
	{
		internal readonly float mSeconds;

		public WaitForSecondsRealtime(float _seconds) => mSeconds = _seconds;
	}

	// A running routine: a stack of nested enumerators and what the top one waits for.
	public sealed class Coroutine : YieldInstruction
	{
		readonly MonoBehaviour mOwner;
		readonly Stack<IEnumerator> mStack = new Stack<IEnumerator>();
		object mWait;
		int mFrame;
		double mUntil;
		Coroutine mWaiter;
		internal bool mDone;

		internal Coroutine(MonoBehaviour _owner, IEnumerator _routine)
		{
			mOwner = _owner;
			mStack.Push(_routine);
		}

		// Never in the frame it yielded; an ending Coroutine also wakes its waiter itself.
		internal bool Ready => Time.frameCount > mFrame && (mWait is Coroutine c ? c.mDone
			: mWait is WaitForSeconds ? Time.sTime >= mUntil - 1e-6 : mWait is WaitForSecondsRealtime ? Time.sReal >= mUntil - 1e-6 : true);

		internal void Run()
		{
			while (!mDone)
			{
				IEnumerator e = mStack.Peek();
				bool more;
				try
				{
					more = e.MoveNext();
				}
				catch (Exception x)
				{
					Debug.LogError(x);
					Stop();
					return;
				}
				if (mDone)
					return;
				if (!more)
				{
					mStack.Pop();
					if (mStack.Count == 0)
						Finish();
					continue;
				}
				object y = e.Current;
				if (y is IEnumerator nested)
				{
					mStack.Push(nested);
					continue;
				}
				if (y is Coroutine c && c.mDone)
					continue;
				mWait = y;
				mFrame = Time.frameCount;
				mUntil = y is WaitForSeconds s ? Time.sTime + s.mSeconds : y is WaitForSecondsRealtime r ? Time.sReal + r.mSeconds : 0;
				if (y is Coroutine other)
					other.mWaiter = this;
				return;
			}
		}

		internal void Stop()
		{
			mDone = true;
			mOwner.mRoutines.Remove(this);
		}

		void Finish()
		{
			Stop();
			Coroutine w = mWaiter;
			if (w != null && !w.mDone && w.mWait == this)
			{
				w.mWait = null;
				w.Run();
			}
		}
	}
}
