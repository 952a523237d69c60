// The player: plays the part of Unity's player for the game's UI layer. It creates the scene
// (camera, event system, window manager), runs the engine stand-in's frames and turns one command
// a line from standard input into keys, pointer input and button presses.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using SOLVITIX;

public static class Host
{
	private const float SETTLE_TIME = 0.5f;

	/// <summary>
	/// Starts the game on a data folder, as a launch of the app does.
	/// </summary>
	public static void Boot(string _dataPath)
	{
		Sim.Reset(_dataPath);
		WNDMgr.mState = WNDMgr.eSTATE.TERMS;
		new GameObject("Main Camera").AddComponent<Camera>();
		new GameObject("EventSystem").AddComponent<EventSystem>();
		new GameObject("WNDMgr").AddComponent<WNDMgr>();
		Sim.Run(SETTLE_TIME);
	}

	public static string Status()
	{
		IEnumerable<string> windows = WNDMgr.Instance.GetComponentsInChildren<WND>().Select(w => w.name);
		return string.Format("state: {0}  windows: {1}", WNDMgr.mState, string.Join(" > ", windows));
	}

	/// <summary>
	/// A button press: [Type[#n].]Method on the focused window, or on the n-th active component of
	/// that type under it (in the whole scene when the window holds none).
	/// </summary>
	public static void Click(string _target, params string[] _args)
	{
		object target = WNDMgr.Instance.GetFocusWND();
		string method = _target;
		int dot = _target.LastIndexOf('.');
		if (dot >= 0)
		{
			string type = _target.Substring(0, dot);
			method = _target.Substring(dot + 1);
			int n = 0;
			int hash = type.IndexOf('#');
			if (hash >= 0)
			{
				n = int.Parse(type.Substring(hash + 1));
				type = type.Substring(0, hash);
			}
			List<MonoBehaviour> found = WNDMgr.Instance.GetFocusWND().GetComponentsInChildren<MonoBehaviour>().Where(c => c.GetType().Name == type).ToList();
			if (found.Count == 0)
				found = Sim.FindAll<MonoBehaviour>().Where(c => c.GetType().Name == type).ToList();
			PropertyInfo instance = found.Count == 0 ? typeof(WND).Assembly.GetTypes().FirstOrDefault(t => t.Name == type)?.GetProperty("Instance", BindingFlags.Public | BindingFlags.Static) : null;
			if (instance != null)
				found.Add((MonoBehaviour)instance.GetValue(null));
			if (n >= found.Count)
				throw new ArgumentException("no active " + type + "#" + n);
			target = found[n];
		}
		MethodInfo info = target.GetType().GetMethods().FirstOrDefault(m => m.Name == method && m.GetParameters().Length >= _args.Length
			&& m.GetParameters().Skip(_args.Length).All(p => p.IsOptional));
		if (info == null)
			throw new MissingMethodException(target.GetType().Name, method);
		object[] values = info.GetParameters().Select((p, i) => i < _args.Length ? Parse(_args[i], p.ParameterType) : p.DefaultValue).ToArray();
		info.Invoke(target, values);
	}

	/// <summary>
	/// The play field's part: makes Resources/Popup/NAME, a Popup or a plain panel, and calls its
	/// Init. A delegate gets a callback that prints "NAME: parameter", or null for the word null.
	/// </summary>
	public static void Open(string _name, params string[] _args)
	{
		Type type = typeof(WND).Assembly.GetType("SOLVITIX." + _name) ?? throw new ArgumentException("no popup " + _name);
		object popup = typeof(Popup).IsAssignableFrom(type)
			? typeof(Popup).GetMethod("Make").MakeGenericMethod(type).Invoke(null, new object[] { _name })
			: ((GameObject)UnityEngine.Object.Instantiate(Resources.Load("Popup/" + _name))).GetComponent(type);
		MethodInfo info = type.GetMethods().Where(m => m.Name == "Init").OrderBy(m => m.DeclaringType == type ? 0 : 1).First();
		object[] values = info.GetParameters().Select((p, i) => i < _args.Length && _args[i] == "null" ? null
			: p.ParameterType == typeof(Action) ? new Action(() => Debug.Log(_name + ": " + p.Name))
			: i < _args.Length ? Parse(_args[i], p.ParameterType)
			: p.IsOptional ? p.DefaultValue : p.ParameterType.IsValueType ? Activator.CreateInstance(p.ParameterType) : null).ToArray();
		info.Invoke(popup, values);
	}

	private static object Parse(string _text, Type _type)
	{
		if (_type.IsEnum)
			return Enum.Parse(_type, _text);
		return Convert.ChangeType(_text, _type, System.Globalization.CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Runs one command; false when the player asked to quit.
	/// </summary>
	public static bool Command(string _line)
	{
		string[] words = _line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return true;
		float[] nums = words.Skip(1).Select(w => float.TryParse(w, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float v) ? v : 0f).ToArray();
		switch (words[0])
		{
			case "back": Sim.KeyUp(KeyCode.Escape); break;
			case "next": Sim.KeyUp(KeyCode.Return); break;
			case "click": Click(words[1], words.Skip(2).ToArray()); break;
			case "open": Open(words[1], words.Skip(2).ToArray()); break;
			case "tap": Sim.Tap(nums[0], nums[1]); break;
			case "drag": Sim.Drag(nums[0], nums[1], nums[2]); break;
			case "wait": Sim.Run(nums[0]); break;
			case "show":
				GameObject go = words.Length > 1 ? Sim.Find(words[1]) : null;
				Console.WriteLine(words.Length > 1 && go == null ? "no object " + words[1] : Sim.Describe(go));
				return true;
			case "quit": return false;
			default: Console.WriteLine("commands: back, next, click [Type[#n].]Method [args], open NAME [args], tap X Y, drag X Y DY, wait S, show [name], quit"); return true;
		}
		Sim.Run(SETTLE_TIME);
		return true;
	}

	public static int Main(string[] _args)
	{
		int i = Array.IndexOf(_args, "--data");
		Boot(Path.GetFullPath(i >= 0 && i + 1 < _args.Length ? _args[i + 1] : "data"));
		Console.WriteLine(Status());
		string line;
		while (!Sim.QuitRequested && (line = Console.ReadLine()) != null)
		{
			try
			{
				if (!Command(line))
					break;
			}
			catch (Exception e)
			{
				Console.WriteLine("error: " + (e.InnerException ?? e).Message);
			}
			Console.WriteLine(Status());
		}
		return 0;
	}
}
