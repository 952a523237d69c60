// Part of a small stand-in for the Unity engine, not Unity itself: assets, Resources, prefab files.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;

namespace UnityEngine
{
	public enum SpriteAlignment
	{
		Center, TopLeft, TopCenter, TopRight, LeftCenter, RightCenter, BottomLeft, BottomCenter, BottomRight, Custom
	}

	public class Texture2D : Object
	{
		public int width { get; private set; }
		public int height { get; private set; }

		public Texture2D(int _width, int _height)
		{
			width = _width;
			height = _height;
		}

		// Takes the size from a PNG's header; false for anything else.
		public bool LoadImage(byte[] _data)
		{
			// Only the PNG signature and the size in its header are read, and no pixels are kept,
			// unlike Unity, which also decodes JPG data and loads the pixels into the texture.
			if (_data.Length < 24 || _data[0] != 0x89 || Encoding.ASCII.GetString(_data, 1, 3) != "PNG")
				return false;
			width = BinaryPrimitives.ReadInt32BigEndian(_data.AsSpan(16));
			height = BinaryPrimitives.ReadInt32BigEndian(_data.AsSpan(20));
			return true;
		}
	}

	public sealed class Sprite : Object
	{
		float mPixelsPerUnit;

		public Rect rect { get; private set; }
		public Texture2D texture { get; private set; }
		public Bounds bounds => new Bounds(Vector3.zero, new Vector3(rect.width / mPixelsPerUnit, rect.height / mPixelsPerUnit, 0f));

		/// <summary>
		/// _pivot is ignored here, so bounds is always centred on zero; in Unity the bounds centre
		/// moves with the pivot and is zero only for a centre pivot.
		/// </summary>
		public static Sprite Create(Texture2D _texture, Rect _rect, Vector2 _pivot, float _pixelsPerUnit = 100f)
		{
			return new Sprite { texture = _texture, rect = _rect, mPixelsPerUnit = _pixelsPerUnit };
		}
	}

	public sealed class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public sealed class AudioClip : Object
	{
		public float length { get; internal set; }
	}

	public sealed class Font : Object
	{
	}

	// Assets under Resources/ beside the program, cached once loaded.
	public static class Resources
	{
		internal static bool sLoading;
		internal static readonly Dictionary<string, Object> sCache = new Dictionary<string, Object>();
		static readonly string[] sExtensions = { ".prefab", ".txt", ".json", ".csv", ".png", ".wav", ".ttf" };

		public static Object Load(string _path) => Load(_path, typeof(Object));
		public static T Load<T>(string _path) where T : Object => (T)Load(_path, typeof(T));
		/// <summary>
		/// Nothing is freed here and sCache keeps every loaded asset, unlike Unity, which unloads
		/// assets that are no longer referenced.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation();

		public static Object Load(string _path, Type _type)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", _path);
			foreach (string ext in sExtensions)
			{
				if (!File.Exists(file + ext))
					continue;
				Object o = Asset(file + ext, _type == typeof(Sprite));
				if (o is GameObject g && typeof(Component).IsAssignableFrom(_type))
					o = g.GetComponent(_type);
				if (_type.IsInstanceOfType(o))
					return o;
			}
			return null;
		}

		static Object Asset(string _file, bool _sprite)
		{
			string ext = Path.GetExtension(_file).ToLowerInvariant();
			_sprite &= ext == ".png";
			string key = _sprite ? _file + "|sprite" : _file;
			if (sCache.TryGetValue(key, out Object o) && o != null)
				return o;
			if (ext == ".prefab")
				o = Prefab.Load(_file);
			else if (ext == ".png")
			{
				Texture2D t = new Texture2D(0, 0);
				t.LoadImage(File.ReadAllBytes(_file));
				o = _sprite ? Sprite.Create(t, new Rect(0f, 0f, t.width, t.height), new Vector2(0.5f, 0.5f)) : t;
			}
			else if (ext == ".wav")
				o = new AudioClip { length = WavLength(File.ReadAllBytes(_file)) };
			else if (ext == ".ttf")
				o = new Font();
			else
				o = new TextAsset { text = File.ReadAllText(_file) };
			o.name = Path.GetFileNameWithoutExtension(_file);
			return sCache[key] = o;
		}

		static float WavLength(byte[] _data)
		{
			int byteRate = 0;
			for (int p = 12; p + 8 <= _data.Length;)
			{
				string id = Encoding.ASCII.GetString(_data, p, 4);
				int size = BitConverter.ToInt32(_data, p + 4);
				if (id == "fmt ")
					byteRate = BitConverter.ToInt32(_data, p + 16);
				else if (id == "data")
					return byteRate > 0 ? (float)size / byteRate : 0f;
				p += 8 + size + (size & 1);
			}
			return 0f;
		}
	}

	// Reads a prefab file (format in CONTRACT.md) into a template, never in the scene.
	static class Prefab
	{
		class Node
		{
			public string Name;
			public string[] Comps;
			public int Count = 1;
			public Vector3 Pos;
			public bool Off;
			public readonly List<Node> Kids = new List<Node>();
			public readonly List<(string Field, string Value)> Fields = new List<(string, string)>();
		}

		static readonly Regex sLine = new Regex(@"^([^\s:*@!]+)\s*(?::([^*@!]*))?(?:\*\s*(\d+)\s*)?(?:@([^!]*))?(!)?$");
		static readonly Dictionary<string, Type> sTypes = new Dictionary<string, Type>();

		internal static GameObject Load(string _file)
		{
			Node root = Parse(_file);
			bool was = Resources.sLoading;
			Resources.sLoading = true;
			try
			{
				List<(GameObject G, Node N)> made = new List<(GameObject, Node)>();
				Build(root, null, made);
				Bind(made);
				foreach ((GameObject g, Node n) in made)
					foreach ((string name, string value) in n.Fields)
					{
						(Component c, FieldInfo f) = FindField(g, name, false);
						if (f == null)
							throw new FormatException(_file + ": no field " + name + " on " + g.name);
						f.SetValue(c, Value(value, f.FieldType, name, made));
					}
				foreach ((GameObject g, Node _) in made)
					foreach (Component c in g.mComps.ToArray())
						Fill(c);
				return made[0].G;
			}
			finally
			{
				Resources.sLoading = was;
			}
		}

		static Node Parse(string _file)
		{
			List<Node> stack = new List<Node>();
			foreach (string raw in File.ReadAllLines(_file))
			{
				bool quoted = false;
				int cut = 0;
				while (cut < raw.Length && (raw[cut] != '#' || quoted))
					quoted ^= raw[cut++] == '"';
				string line = raw.Substring(0, cut).TrimEnd();
				if (line.Trim().Length == 0)
					continue;
				int level = (line.Length - line.TrimStart().Length) / 2;
				line = line.Trim();
				if (line[0] == '.')
				{
					int eq = line.IndexOf('=');
					stack[level - 1].Fields.Add((line.Substring(1, eq - 1).Trim(), line.Substring(eq + 1).Trim()));
					continue;
				}
				Match m = sLine.Match(line);
				if (!m.Success)
					throw new FormatException(_file + ": " + raw);
				float[] pos = m.Groups[4].Success ? Floats(m.Groups[4].Value) : new float[3];
				Node n = new Node
				{
					Name = m.Groups[1].Value,
					Comps = m.Groups[2].Value.Split(',').Select(s => s.Trim()).Where(s => s.Length > 0).ToArray(),
					Count = m.Groups[3].Success ? int.Parse(m.Groups[3].Value) : 1,
					Pos = new Vector3(pos[0], pos[1], pos.Length > 2 ? pos[2] : 0f),
					Off = m.Groups[5].Success
				};
				if (level > 0)
					stack[level - 1].Kids.Add(n);
				stack.RemoveRange(level, stack.Count - level);
				stack.Add(n);
			}
			return stack[0];
		}

		static float[] Floats(string _text) => _text.Split(',').Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();

		static void Build(Node _node, Transform _parent, List<(GameObject, Node)> _made)
		{
			for (int i = 0; i < _node.Count; i++)
			{
				GameObject g = new GameObject(_node.Name) { mActive = !_node.Off };
				g.mT.Link(_parent);
				g.mT.localPosition = _node.Pos;
				foreach (string c in _node.Comps)
					g.AddComponent(FindType(c));
				_made.Add((g, _node));
				foreach (Node kid in _node.Kids)
					Build(kid, g.mT, _made);
			}
		}

		static Type FindType(string _name)
		{
			if (!sTypes.TryGetValue(_name, out Type type))
				sTypes[_name] = type = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes())
					.FirstOrDefault(t => t.Name == _name && typeof(Component).IsAssignableFrom(t)) ?? throw new FormatException("no component type " + _name);
			return type;
		}

		// _bind: only fields of GameObject/Component types or arrays of them.
		static (Component, FieldInfo) FindField(GameObject _g, string _name, bool _bind)
		{
			foreach (Component c in _g.mComps)
				foreach (FieldInfo f in Object.Fields(c.GetType()))
					if (f.Name == _name && (!_bind || IsRef(Element(f.FieldType))))
						return (c, f);
			return (null, null);
		}

		static Type Element(Type _t) => _t.IsArray ? _t.GetElementType() : _t;
		static bool IsRef(Type _t) => _t == typeof(GameObject) || typeof(Component).IsAssignableFrom(_t);
		/// <summary>
		/// When the object lacks the component, it is added here, where Unity would leave such a
		/// reference null.
		/// </summary>
		static Object As(GameObject _g, Type _t) => _t == typeof(GameObject) ? _g : _g.GetComponent(_t) ?? _g.AddComponent(_t);

		/// <summary>
		/// Each built object is handed to the nearest ancestor that has a reference field of the
		/// object's name, and an array field collects every match in build order; Unity matches
		/// nothing by name and keeps only the references stored in the prefab.
		/// </summary>
		static void Bind(List<(GameObject G, Node N)> _made)
		{
			Dictionary<(Component, FieldInfo), List<Object>> arrays = new Dictionary<(Component, FieldInfo), List<Object>>();
			foreach ((GameObject g, Node _) in _made)
				for (Transform a = g.mT.mParent; a is not null; a = a.mParent)
				{
					(Component c, FieldInfo f) = FindField(a.mGO, g.name, true);
					if (f == null)
						continue;
					if (f.FieldType.IsArray)
					{
						if (!arrays.TryGetValue((c, f), out List<Object> list))
							arrays[(c, f)] = list = new List<Object>();
						list.Add(As(g, f.FieldType.GetElementType()));
					}
					else if (f.GetValue(c) == null)
						f.SetValue(c, As(g, f.FieldType));
					break;
				}
			foreach (KeyValuePair<(Component C, FieldInfo F), List<Object>> kv in arrays)
			{
				Array a = Array.CreateInstance(kv.Key.F.FieldType.GetElementType(), kv.Value.Count);
				for (int i = 0; i < a.Length; i++)
					a.SetValue(kv.Value[i], i);
				kv.Key.F.SetValue(kv.Key.C, a);
			}
		}

		static object Value(string _v, Type _t, string _field, List<(GameObject G, Node N)> _made)
		{
			Type et = Element(_t);
			if (_v.StartsWith("*"))
			{
				Array a = Array.CreateInstance(et, int.Parse(_v.Substring(1)));
				for (int i = 0; i < a.Length; i++)
				{
					Object o = et == typeof(Sprite) ? Sprite.Create(new Texture2D(64, 64), new Rect(0f, 0f, 64f, 64f), new Vector2(0.5f, 0.5f))
						: et == typeof(Texture2D) ? new Texture2D(64, 64) : (Object)Activator.CreateInstance(et, true);
					o.name = _t.IsArray ? _field + i : _field;
					a.SetValue(o, i);
				}
				return _t.IsArray ? a : a.GetValue(0);
			}
			if (_t.IsArray)
			{
				string[] parts = _v.Split(',');
				Array a = Array.CreateInstance(et, parts.Length);
				for (int i = 0; i < a.Length; i++)
					a.SetValue(Value(parts[i].Trim(), et, _field, _made), i);
				return a;
			}
			if (_t == typeof(string))
				return Regex.Unescape(_v.Substring(1, _v.Length - 2));
			if (_t == typeof(bool))
				return bool.Parse(_v);
			if (_t.IsEnum)
				return Enum.Parse(_t, _v);
			if (_t == typeof(Vector2) || _t == typeof(Vector3) || _t == typeof(Color))
			{
				float[] f = Floats(_v);
				float z = f.Length > 2 ? f[2] : 0f;
				return _t == typeof(Vector2) ? new Vector2(f[0], f[1]) : _t == typeof(Vector3) ? new Vector3(f[0], f[1], z) : (object)new Color(f[0], f[1], z, f.Length > 3 ? f[3] : 1f);
			}
			if (_t.IsPrimitive)
				return Convert.ChangeType(double.Parse(_v, CultureInfo.InvariantCulture), _t, CultureInfo.InvariantCulture);
			GameObject g = _made.Select(m => m.G).FirstOrDefault(x => x.name == _v);
			return g is not null && IsRef(_t) ? As(g, _t) : Resources.Load(_v, _t);
		}

		// Unset GameObject/Component fields get a new child named after them; null arrays become empty.
		static void Fill(Component _c)
		{
			foreach (FieldInfo f in Object.Fields(_c.GetType()))
			{
				Type t = f.FieldType;
				if (f.GetValue(_c) != null)
					continue;
				if (t.IsArray)
					f.SetValue(_c, Array.CreateInstance(t.GetElementType(), 0));
				else if (IsRef(t) && !t.IsAbstract)
				{
					// A new child object is made for the field here, unlike Unity, where an
					// unassigned reference field stays null.
					GameObject g = new GameObject(f.Name);
					g.mT.Link(_c.transform);
					Object o = As(g, t);
					f.SetValue(_c, o);
					if (o is Component k && !(k is Transform))
						Fill(k);
				}
			}
		}
	}
}
