// Part of a small stand-in for the Unity engine, not Unity itself: objects, components, transforms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal string mName = "";
		internal bool mDead, mDying;
		static readonly Dictionary<Type, List<FieldInfo>> sFields = new Dictionary<Type, List<FieldInfo>>();

		public virtual string name { get => mName; set => mName = value; }

		static bool Dead(Object _o) => _o is null || _o.mDead;
		public static bool operator ==(Object _a, Object _b) => Dead(_a) || Dead(_b) ? Dead(_a) && Dead(_b) : ReferenceEquals(_a, _b);
		public static bool operator !=(Object _a, Object _b) => !(_a == _b);
		public static implicit operator bool(Object _o) => !Dead(_o);
		public override bool Equals(object _o) => _o == null ? mDead : ReferenceEquals(this, _o);
		public override int GetHashCode() => base.GetHashCode();

		/// <summary>
		/// The clone keeps the source's name and becomes a root with the source's local position,
		/// scale and angles. Unity instead appends "(Clone)" to the name and keeps the world
		/// position and rotation.
		/// </summary>
		public static Object Instantiate(Object _o) => Clone(_o);
		public static T Instantiate<T>(T _o) where T : Object => (T)Clone(_o);

		public static void Destroy(Object _o)
		{
			if (!Dead(_o))
				Sim.sDestroy.Add(_o);
		}

		// OnDestroy runs for the awoken components of the whole tree before it is gone.
		public static void DestroyImmediate(Object _o)
		{
			if (Dead(_o) || _o.mDying)
				return;
			if (_o is Component c)
			{
				c.mDying = true;
				c.Free();
				c.mGO.mComps.Remove(c);
			}
			else if (_o is GameObject g)
			{
				List<Component> all = g.Tree(false).SelectMany(x => x.mComps).ToList();
				foreach (Component k in all)
					k.mDying = k.mGO.mDying = true;
				foreach (Component k in all)
					k.Free();
				Transform t = g.mT;
				(t.mParent is null ? Sim.sRoots : t.mParent.mChildren).Remove(t);
				foreach (Component k in all)
					k.mDead = k.mGO.mDead = true;
			}
			_o.mDead = true;
		}

		// Serialized fields: public or [SerializeField], instance, writable, not delegates.
		internal static List<FieldInfo> Fields(Type _type)
		{
			if (sFields.TryGetValue(_type, out List<FieldInfo> list))
				return list;
			list = new List<FieldInfo>();
			for (Type t = _type; t != null; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !typeof(Delegate).IsAssignableFrom(f.FieldType))
						list.Add(f);
			return sFields[_type] = list;
		}

		static Object Clone(Object _o)
		{
			GameObject src = _o is Component c ? c.mGO : (GameObject)_o;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject g = Copy(src, null, map);
			foreach (KeyValuePair<Object, Object> kv in map)
				if (kv.Key is Component k && !(k is Transform))
					foreach (FieldInfo f in Fields(k.GetType()))
						f.SetValue(kv.Value, Remap(f.GetValue(k), map));
			g.AwakeTree();
			return map[_o];
		}

		static GameObject Copy(GameObject _s, Transform _parent, Dictionary<Object, Object> _map)
		{
			GameObject g = new GameObject(_s.name) { mActive = _s.mActive };
			RectTransform t = g.mT, st = _s.mT;
			t.Link(_parent);
			t.localPosition = st.localPosition;
			t.localScale = st.localScale;
			t.localEulerAngles = st.localEulerAngles;
			t.sizeDelta = st.sizeDelta;
			_map[_s] = g;
			_map[st] = t;
			foreach (Component c in _s.mComps.Skip(1))
			{
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.mGO = g;
				g.mComps.Add(n);
				_map[c] = n;
			}
			foreach (Transform child in st.mChildren)
				Copy(child.mGO, t, _map);
			return g;
		}

		static object Remap(object _v, Dictionary<Object, Object> _map)
		{
			if (_v is Object o)
				return _map.TryGetValue(o, out Object n) ? n : o;
			if (_v is Array a)
			{
				a = (Array)a.Clone();
				for (int i = 0; i < a.Length; i++)
					a.SetValue(Remap(a.GetValue(i), _map), i);
				return a;
			}
			return _v;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> mComps = new List<Component>();
		internal readonly RectTransform mT = new RectTransform();
		internal bool mActive = true, mScene;

		public GameObject(string _name = "New Game Object")
		{
			mName = _name;
			mT.mGO = this;
			mComps.Add(mT);
			mScene = !Resources.sLoading;
			if (mScene)
				Sim.sRoots.Add(mT);
		}

		public Transform transform => mT;
		public bool activeSelf => mActive;
		public bool activeInHierarchy => mActive && (mT.mParent is null ? mScene : mT.mParent.mGO.activeInHierarchy);

		public void SetActive(bool _value)
		{
			if (mActive == _value)
				return;
			bool was = activeInHierarchy;
			mActive = _value;
			Changed(was);
		}

		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
		public Component GetComponent(Type _type) => mComps.Find(_type.IsInstanceOfType);
		public T[] GetComponentsInChildren<T>() => activeInHierarchy ? Tree(true).SelectMany(g => g.mComps).OfType<T>().ToArray() : new T[0];
		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent(Type _type)
		{
			Component c = (Component)Activator.CreateInstance(_type, true);
			c.mGO = this;
			mComps.Add(c);
			if (activeInHierarchy)
				c.Wake();
			return c;
		}

		// Depth-first; _active skips inactive subtrees.
		internal IEnumerable<GameObject> Tree(bool _active)
		{
			if (_active && !mActive)
				yield break;
			yield return this;
			foreach (Transform t in mT.mChildren.ToArray())
				foreach (GameObject g in t.mGO.Tree(_active))
					yield return g;
		}

		// Awakes what became active; stops the coroutines of what became inactive.
		internal void Changed(bool _was)
		{
			if (_was && !activeInHierarchy)
			{
				foreach (MonoBehaviour m in Tree(false).SelectMany(g => g.mComps).OfType<MonoBehaviour>().ToList())
					m.StopAllCoroutines();
			}
			else if (!_was && activeInHierarchy)
				AwakeTree();
		}

		internal void AwakeTree()
		{
			foreach (Component c in mComps.ToArray())
			{
				if (!activeInHierarchy)
					return;
				if (!c.mAwoken && !c.mDead)
					c.Wake();
			}
			foreach (Transform t in mT.mChildren.ToArray())
				if (t.mGO.mActive && activeInHierarchy)
					t.mGO.AwakeTree();
		}
	}

	public class Component : Object
	{
		internal GameObject mGO;
		internal bool mAwoken;

		public GameObject gameObject => mGO;
		public Transform transform => mGO.mT;
		public override string name { get => mGO.name; set => mGO.name = value; }
		public T GetComponent<T>() => mGO.GetComponent<T>();
		public T[] GetComponentsInChildren<T>() => mGO.GetComponentsInChildren<T>();

		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t is not null; t = t.mParent)
			{
				T c = t.mGO.GetComponent<T>();
				if (c != null)
					return c;
			}
			return default;
		}

		/// <summary>
		/// Only Awake is sent here. Unity also sends OnEnable after Awake to enabled behaviours,
		/// which this stub never does.
		/// </summary>
		internal void Wake()
		{
			mAwoken = true;
			if (this is MonoBehaviour m)
				m.Send("Awake");
		}

		/// <summary>
		/// OnDestroy is sent without OnDisable first. Unity disables an enabled behaviour before
		/// destroying it.
		/// </summary>
		internal void Free()
		{
			if (this is MonoBehaviour m)
			{
				m.StopAllCoroutines();
				if (mAwoken)
					m.Send("OnDestroy");
			}
		}
	}

	public class Behaviour : Component
	{
		[SerializeField] bool m_Enabled = true;

		/// <summary>
		/// The setter only flips the field. Unity sends OnEnable or OnDisable when an active
		/// behaviour is switched.
		/// </summary>
		public bool enabled { get => m_Enabled; set => m_Enabled = value; }
	}

	public class MonoBehaviour : Behaviour
	{
		static readonly Dictionary<(Type, string), MethodInfo> sMessages = new Dictionary<(Type, string), MethodInfo>();
		internal readonly List<Coroutine> mRoutines = new List<Coroutine>();
		internal bool mStarted;

		public Coroutine StartCoroutine(IEnumerator _routine)
		{
			if (!mGO.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine(this, _routine);
			mRoutines.Add(c);
			Sim.sRoutines.Add(c);
			c.Run();
			return c;
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine c in mRoutines.ToArray())
				c.Stop();
		}

		// Exceptions are logged, as Unity does.
		internal object Send(string _message)
		{
			Type type = GetType();
			if (!sMessages.TryGetValue((type, _message), out MethodInfo m))
			{
				for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
					m = t.GetMethod(_message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				sMessages[(type, _message)] = m;
			}
			try
			{
				return m?.Invoke(this, null);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException);
				return null;
			}
		}
	}

	public class Transform : Component
	{
		internal Transform mParent;
		internal readonly List<Transform> mChildren = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = Vector3.one;
		public Vector3 localEulerAngles { get; set; }
		public Transform parent { get => mParent; set => SetParent(value); }
		public Transform GetChild(int _index) => mChildren[_index];

		// World position through the parents' positions and scales (rotation left out).
		public Vector3 position
		{
			get
			{
				Vector3 p = localPosition;
				for (Transform t = mParent; t is not null; t = t.mParent)
				{
					Vector3 s = t.localScale;
					p = new Vector3(p.x * s.x, p.y * s.y, p.z * s.z) + t.localPosition;
				}
				return p;
			}
		}

		// Keeps the local values.
		public void SetParent(Transform _parent)
		{
			// Both this method and the parent setter keep the local values. In Unity both keep the
			// world position by default.
			bool was = mGO.activeInHierarchy;
			Link(_parent);
			mGO.Changed(was);
		}

		internal void Link(Transform _parent)
		{
			(mParent is null ? Sim.sRoots : mParent.mChildren).Remove(this);
			mParent = _parent;
			if (_parent is not null)
				_parent.mChildren.Add(this);
			else if (mGO.mScene)
				Sim.sRoots.Add(this);
		}

		public void SetAsLastSibling()
		{
			List<Transform> list = mParent is null ? Sim.sRoots : mParent.mChildren;
			if (list.Remove(this))
				list.Add(this);
		}

		public void Rotate(Vector3 _axis, float _angle)
		{
			// The angle times the axis is added to the Euler angles, and each is wrapped into [0,
			// 360). Unity's Rotate instead applies a rotation about the axis in local space.
			Vector3 e = localEulerAngles + _axis * _angle;
			localEulerAngles = new Vector3((e.x % 360f + 360f) % 360f, (e.y % 360f + 360f) % 360f, (e.z % 360f + 360f) % 360f);
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta { get; set; }
	}
}
