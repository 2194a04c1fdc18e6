// Stand-in for Unity's object model (UnityEngine.Object, GameObject, Component, Transform).
// It keeps objects, components, names, tags, layers and active states; it renders nothing.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string ownName;

		public virtual string name { get { return ownName; } set { ownName = value; } }

		public override string ToString() { return name; }

		/// <summary>Destroyed, or a component made with new and never added to an object.</summary>
		static bool Dead(Object o) { return ReferenceEquals(o, null) || o.destroyed || (o is Component && ((Component) o).gameObject == null); }
		public static bool operator ==(Object a, Object b)
		{
			if (Dead(a) || Dead(b)) return Dead(a) && Dead(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !Dead(o); }

		/// <summary>
		/// Destruction happens at once and sends no OnDestroy or OnDisable, unlike Unity, which
		/// calls OnDestroy and delays removal until after the current frame's update loop.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (Dead(obj)) return;
			GameObject go = obj as GameObject;
			if (go != null) { go.DestroyTree(); return; }
			Component c = obj as Component;
			if (c != null && c.gameObject != null) c.gameObject.RemoveComponent(c);
			obj.destroyed = true;
		}
		public static void DestroyImmediate(Object obj) { Destroy(obj); }

		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? (obj is Component ? ((Component) obj).gameObject : null);
			if (go != null) go.transform.root.gameObject.keep = true;
		}

		public static Object Instantiate(Object original) { return Clone(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Clone(original, position, rotation); }

		static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			// Anything other than a GameObject or a Component fails this cast, whereas Unity's
			// Instantiate also copies other objects such as materials.
			GameObject src = original as GameObject ?? ((Component) original).gameObject;
			var map = new Dictionary<object, object>();
			GameObject copy = src.CopyTree(map, null);
			foreach (var pair in map.Where(p => p.Key is Component).ToList())
				((Component) pair.Value).CopyFields((Component) pair.Key, map);
			copy.name = src.name + "(Clone)";
			if (position.HasValue) copy.transform.position = position.Value;
			if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			Player.Awaken(copy);
			return original is GameObject ? (Object) copy : (Object) map[original];
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool keep;
		bool active = true;
		public string tag = "Untagged";
		public int layer;

		public HideFlags hideFlags;

		public GameObject(string name, params Type[] components) : this(name)
		{
			foreach (Type t in components) AddComponent(t);
		}
		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			Player.objects.Add(this);
		}

		public Transform transform { get { return (Transform) components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy
		{
			get { return !destroyed && active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// Only Awake is ever sent here, and only on the first activation; OnEnable and OnDisable,
		/// which Unity sends when the active state changes, never arrive.
		/// </summary>
		public void SetActive(bool value)
		{
			active = value;
			if (value && activeInHierarchy) Player.Awaken(this);
		}

		public T AddComponent<T>() where T : Component { return (T) AddComponent(typeof(T)); }
		/// <summary>
		/// The RequireComponent attribute is not read, so required components are not added as
		/// Unity adds them.
		/// </summary>
		public Component AddComponent(Type type)
		{
			Component c = (Component) Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			if (components.Count > 1 && activeInHierarchy) Player.Awaken(this);
			return c;
		}
		internal void RemoveComponent(Component c) { components.Remove(c); }

		public T GetComponent<T>() where T : class { return components.OfType<T>().FirstOrDefault(); }
		public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }
		public T[] GetComponents<T>() where T : class { return components.OfType<T>().ToArray(); }

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }

		/// <summary>Calls the named method on every script of this object, as a plug-in's callback does.</summary>
		public void SendMessage(string methodName) { SendMessage(methodName, null); }
		/// <summary>
		/// A method name that no script has is ignored silently, unlike Unity's default
		/// SendMessage, which logs an error when nothing receives the message.
		/// </summary>
		public void SendMessage(string methodName, object value)
		{
			foreach (var c in components.OfType<MonoBehaviour>().ToList())
				Player.Call(c, methodName, value);
		}

		/// <summary>
		/// The whole name is compared, so a path with slashes, which Unity resolves through the
		/// hierarchy, finds nothing.
		/// </summary>
		public static GameObject Find(string name)
		{
			return Player.objects.FirstOrDefault(o => o.activeInHierarchy && o.name == name);
		}
		/// <summary>
		/// A tag that is not defined gives null in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindWithTag(string tag)
		{
			return Player.objects.FirstOrDefault(o => o.activeInHierarchy && o.tag == tag);
		}

		internal void DestroyTree()
		{
			foreach (Transform child in transform.children.ToList()) child.gameObject.DestroyTree();
			foreach (var c in components) c.destroyed = true;
			destroyed = true;
			if (transform.parent != null) transform.parent.children.Remove(transform);
			Player.objects.Remove(this);
		}

		internal GameObject CopyTree(Dictionary<object, object> map, Transform parent)
		{
			GameObject copy = new GameObject(name) { tag = tag, layer = layer, active = active };
			map[this] = copy;
			map[transform] = copy.transform;
			copy.transform.SetParent(parent);
			foreach (var c in components.Skip(1))
			{
				Component cc = (Component) Activator.CreateInstance(c.GetType(), true);
				cc.gameObject = copy;
				copy.components.Add(cc);
				map[c] = cc;
			}
			foreach (Transform child in transform.children.ToList()) child.gameObject.CopyTree(map, copy.transform);
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public void SendMessage(string methodName, object value) { gameObject.SendMessage(methodName, value); }

		public Renderer renderer { get { return gameObject.renderer; } }
		public Collider collider { get { return gameObject.collider; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public Animation animation { get { return gameObject.animation; } }
		public Camera camera { get { return gameObject.camera; } }
		public GUIText guiText { get { return gameObject.guiText; } }
		public ParticleEmitter particleEmitter { get { return gameObject.particleEmitter; } }

		/// <summary>
		/// Copies what a prefab holds: the engine's own state whole, a script's public and serialized
		/// fields; references inside the copied tree point at their copies.
		/// </summary>
		internal virtual void CopyFields(Component src, Dictionary<object, object> map)
		{
			bool engine = src.GetType().Assembly == typeof(Component).Assembly;
			for (Type t = src.GetType(); t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!engine && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					if (f.IsInitOnly || f.IsDefined(typeof(System.Runtime.CompilerServices.CompilerGeneratedAttribute))) continue;
					object v = f.GetValue(src);
					object mapped;
					if (v != null && map.TryGetValue(v, out mapped)) v = mapped;
					else if (v is Material) v = new Material((Material) v);
					else if (v is Array && f.FieldType.GetElementType().IsSubclassOf(typeof(Object)))
					{
						Array a = (Array) ((Array) v).Clone();
						for (int i = 0; i < a.Length; i++)
							if (a.GetValue(i) != null && map.TryGetValue(a.GetValue(i), out mapped)) a.SetValue(mapped, i);
						v = a;
					}
					f.SetValue(this, v);
				}
			}
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class Transform : Component, System.Collections.IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentT;
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent { get { return parentT; } set { SetParent(value); } }
		/// <summary>
		/// Local position, rotation and scale are kept, so the world position changes, unlike
		/// Unity's SetParent and parent setter, which keep the world position by default.
		/// </summary>
		public void SetParent(Transform p)
		{
			if (parentT != null) parentT.children.Remove(this);
			parentT = p;
			if (p != null) p.children.Add(this);
		}
		public Transform root { get { return parentT == null ? this : parentT.root; } }
		public System.Collections.IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

		public Vector3 position
		{
			get { return parentT == null ? localPosition : parentT.position + parentT.rotation * Vector3.Scale(parentT.localScale, localPosition); }
			set { localPosition = parentT == null ? value : Vector3.Scale(Quaternion.Inverse(parentT.rotation) * (value - parentT.position), Inv(parentT.localScale)); }
		}
		static Vector3 Inv(Vector3 s) { return new Vector3(s.x == 0 ? 0 : 1 / s.x, s.y == 0 ? 0 : 1 / s.y, s.z == 0 ? 0 : 1 / s.z); }

		public Quaternion rotation
		{
			get { return parentT == null ? localRotation : parentT.rotation * localRotation; }
			set { localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
		}

		public Vector3 up { get { return rotation * Vector3.up; } set { rotation = Quaternion.FromToRotation(Vector3.up, value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value, up); } }

		internal override void CopyFields(Component src, Dictionary<object, object> map)
		{
			Transform t = (Transform) src;
			localPosition = t.localPosition; localRotation = t.localRotation; localScale = t.localScale;
		}

		public void Translate(float x, float y, float z) { position += rotation * new Vector3(x, y, z); }
		public void Rotate(Vector3 eulerAngles) { localRotation = localRotation * Quaternion.Euler(eulerAngles.x, eulerAngles.y, eulerAngles.z); }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		public bool useGUILayout = true;

		public static void print(object message) { Debug.Log(message); }

		public Coroutine StartCoroutine(System.Collections.IEnumerator routine) { return Player.StartCoroutine(this, routine, null); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = Player.Method(GetType(), methodName);
			object[] args = m.GetParameters().Length == 0 ? null : new[] { value };
			return Player.StartCoroutine(this, (System.Collections.IEnumerator) m.Invoke(this, args), methodName);
		}
		public void StopCoroutine(string methodName) { Player.StopCoroutines(this, methodName); }
		public void Invoke(string methodName, float time) { Player.Invoke(this, methodName, time); }
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal System.Collections.IEnumerator routine;
		internal string name;
		internal object wait;
		internal float until;
		internal bool done;
	}

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class WaitForEndOfFrame : YieldInstruction { }

	[Flags] public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSave = 4, NotEditable = 8, HideAndDontSave = 13 }

	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute { public RequireComponent(Type type) { } }
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
}

namespace AOT
{
	[AttributeUsage(AttributeTargets.Method)]
	public sealed class MonoPInvokeCallbackAttribute : Attribute { public MonoPInvokeCallbackAttribute(Type type) { } }
}
