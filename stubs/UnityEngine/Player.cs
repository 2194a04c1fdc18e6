// Stand-in for Unity's player loop: scenes, the frame loop, coroutines and Invoke. It does no
// rendering; a host registers the scenes and calls Frame().
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Player
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly Dictionary<int, KeyValuePair<string, Action>> scenes = new Dictionary<int, KeyValuePair<string, Action>>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<float, Action>> invokes = new List<KeyValuePair<float, Action>>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static int pendingLevel = -1;
		static bool loading;
		static float fixedTime;

		/// <summary>Where what the player would notice goes: opened addresses, quits, service calls.</summary>
		public static Action<string> Reporter;
		public static void Report(string what) { if (Reporter != null) Reporter(what); }

		/// <summary>Seconds of real time that one frame takes.</summary>
		public static float FrameStep = 1f / 30f;

		/// <summary>Registers what the scene holds, as Unity's build settings list the scenes.</summary>
		public static void RegisterScene(int index, string name, Action build)
		{
			scenes[index] = new KeyValuePair<string, Action>(name, build);
		}

		/// <summary>Forgets every object, scene, coroutine and setting, so that a new run starts clean.</summary>
		public static void Reset()
		{
			objects.Clear(); scenes.Clear(); coroutines.Clear(); invokes.Clear();
			pendingLevel = -1; fixedTime = 0;
			Time.Reset(); Input.Reset(); Application.Reset(); PlayerPrefs.Reload();
		}

		internal static void RequestLoad(int index) { pendingLevel = index; }
		internal static void RequestLoad(string name)
		{
			foreach (var s in scenes) if (s.Value.Key == name) { pendingLevel = s.Key; return; }
			Debug.LogError("Level '" + name + "' couldn't be loaded because it is not registered");
		}

		/// <summary>Loads a scene now: what is not kept goes, the scene is built, woken and told.</summary>
		public static void Load(int index)
		{
			pendingLevel = -1;
			foreach (var go in objects.Where(o => o.transform.parent == null && !o.keep).ToList()) go.DestroyTree();
			var before = new HashSet<GameObject>(objects);
			loading = true;
			try { scenes[index].Value(); } finally { loading = false; }
			Application.loadedLevel = index;
			Application.loadedLevelName = scenes[index].Key;
			foreach (var go in objects.Where(o => !before.Contains(o) && o.transform.parent == null).ToList()) Awaken(go);
			foreach (var b in Behaviours()) Call(b, "OnLevelWasLoaded", index);
		}

		/// <summary>Runs one frame of the game.</summary>
		public static void Frame()
		{
			if (pendingLevel >= 0) Load(pendingLevel);
			Time.Advance(FrameStep);
			foreach (var b in Behaviours().Where(b => b.enabled && !b.started))
			{
				b.started = true;
				object r = Call(b, "Start", null);
				if (r is IEnumerator) StartCoroutine(b, (IEnumerator) r, null);
			}
			foreach (var r in Active<Renderer>().Where(r => !r.seen))
			{
				r.seen = true;
				foreach (var b in r.gameObject.components.OfType<MonoBehaviour>().ToList()) Call(b, "OnBecameVisible", null);
			}
			fixedTime += Time.deltaTime;
			while (Time.timeScale > 0 && fixedTime >= Time.fixedDeltaTime)
			{
				fixedTime -= Time.fixedDeltaTime;
				Time.inFixedStep = true;
				try
				{
					foreach (var b in Running()) Call(b, "FixedUpdate", null);
					foreach (var body in Active<Rigidbody>()) body.Step(Time.fixedDeltaTime);
				}
				finally { Time.inFixedStep = false; }
			}
			foreach (var b in Running()) Call(b, "Update", null);
			RunCoroutines(false);
			foreach (var inv in invokes.Where(i => i.Key <= Time.time).ToList()) { invokes.Remove(inv); inv.Value(); }
			foreach (var b in Running()) Call(b, "LateUpdate", null);
			foreach (var b in Running().Where(b => b.gameObject.camera != null)) Call(b, "OnPostRender", null);
			RunCoroutines(true);
			Input.EndFrame();
		}

		/// <summary>The components of a kind on every active object.</summary>
		static List<T> Active<T>()
		{
			return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToList();
		}
		static List<MonoBehaviour> Behaviours() { return Active<MonoBehaviour>(); }
		/// <summary>Enabled scripts whose Start has run: only these get the update messages.</summary>
		static IEnumerable<MonoBehaviour> Running() { return Behaviours().Where(b => b.enabled && b.started); }

		/// <summary>Wakes the scripts of an object that has become active, and of its active children.</summary>
		internal static void Awaken(GameObject go)
		{
			if (loading || !go.activeInHierarchy) return;
			foreach (var b in go.components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToList())
			{
				b.awoken = true;
				Call(b, "Awake", null);
			}
			foreach (Transform child in go.transform) if (child.gameObject.activeSelf) Awaken(child.gameObject);
		}

		internal static MethodInfo Method(Type type, string name)
		{
			string key = type.FullName + "." + name;
			MethodInfo m;
			if (!methods.TryGetValue(key, out m))
			{
				for (Type t = type; m == null && t != null; t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name);
				methods[key] = m;
			}
			return m;
		}

		/// <summary>Calls a script's message method by name; an exception is logged, as Unity does.</summary>
		internal static object Call(MonoBehaviour b, string name, object arg)
		{
			MethodInfo m = Method(b.GetType(), name);
			if (m == null || b.destroyed) return null;
			try { return m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg }); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			var c = new Coroutine { owner = owner, routine = routine, name = name };
			coroutines.Add(c);
			Step(c);
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour owner, string name)
		{
			foreach (var c in coroutines.Where(c => c.owner == owner && c.name == name)) c.done = true;
		}

		internal static void Invoke(MonoBehaviour owner, string name, float time)
		{
			After(time, () => Call(owner, name, null));
		}

		/// <summary>Runs an action after some seconds of game time, as a service that answers later.</summary>
		public static void After(float seconds, Action what)
		{
			invokes.Add(new KeyValuePair<float, Action>(Time.time + seconds, what));
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (var c in coroutines.ToList())
			{
				if (c.done || !c.owner || !c.owner.gameObject.activeInHierarchy) { c.done = true; continue; }
				if ((c.wait is WaitForEndOfFrame) != endOfFrame) continue;
				if (c.wait is WaitForSeconds && Time.time < c.until) continue;
				if (c.wait is Coroutine && !((Coroutine) c.wait).done) continue;
				if (c.wait == null && c.until >= Time.frameCount) continue;
				Step(c);
			}
			coroutines.RemoveAll(c => c.done);
		}

		static void Step(Coroutine c)
		{
			try
			{
				if (!c.routine.MoveNext()) { c.done = true; return; }
			}
			catch (Exception e) { Debug.LogException(e); c.done = true; return; }
			object w = c.routine.Current;
			c.wait = w is YieldInstruction || w is Coroutine ? w : null;
			if (w is WaitForSeconds) c.until = Time.time + ((WaitForSeconds) w).seconds;
			else c.until = Time.frameCount;
		}

		/// <summary>The application goes to the background (true) or comes back (false).</summary>
		public static void ApplicationPause(bool pause)
		{
			foreach (var b in Behaviours()) Call(b, "OnApplicationPause", pause);
		}

		/// <summary>Two colliders meet: each side's scripts hear OnTriggerEnter with the other.</summary>
		public static void Touch(GameObject a, GameObject b)
		{
			foreach (var s in a.components.OfType<MonoBehaviour>().ToList()) Call(s, "OnTriggerEnter", b.collider);
			foreach (var s in b.components.OfType<MonoBehaviour>().ToList()) Call(s, "OnTriggerEnter", a.collider);
		}

		/// <summary>Every live object, in creation order.</summary>
		public static IEnumerable<GameObject> Objects { get { return objects.Where(o => !o.destroyed).ToList(); } }
	}
}
