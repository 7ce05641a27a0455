// Stand-in for the game engine's player loop (UnityEngine): messages in the engine's order,
// coroutines, Instantiate's copying, deferred Destroy, level loading, plain trigger physics and
// visibility. Its public members are the host's extras, used only by the example and the tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static int frame, levelFrame;
		internal static string levelName, pendingLevel;
		internal static List<Touch> touches = new List<Touch>();
		internal static HashSet<string> keys = new HashSet<string>();
		internal static string pressed;
		internal static List<string> screen = new List<string>();
		internal static readonly Dictionary<string, GameObject> resourcePrefabs = new Dictionary<string, GameObject>();

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Coroutine> routines = new List<Coroutine>();
		static readonly List<Object> toDestroy = new List<Object>();
		static readonly List<string> sceneNames = new List<string>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Queue<List<Touch>> touchQueue = new Queue<List<Touch>>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static HashSet<(Collider, Collider)> overlaps = new HashSet<(Collider, Collider)>();
		static HashSet<string> nextKeys = new HashSet<string>();
		static List<Action> later = new List<Action>();
		static List<GameObject> suspendedObjects = new List<GameObject>();
		static List<string> lastScreen = new List<string>();
		static int prefabDepth, suspended;

		/// <summary>Exceptions thrown by the game's messages and coroutines, logged and kept, as the engine does.</summary>
		public static readonly List<Exception> Errors = new List<Exception>();

		// ---- the host's extras

		public static void RegisterScene(string name, Action build)
		{
			if (!scenes.ContainsKey(name)) sceneNames.Add(name);
			scenes[name] = build;
		}

		/// <summary>Builds a prefab outside the scene (no messages, no physics); with a path, Resources.Load returns it.</summary>
		public static GameObject Prefab(string name, Action<GameObject> build, string resourcePath = null)
		{
			prefabDepth++;
			GameObject prefab = new GameObject(name);
			try { build(prefab); }
			finally { prefabDepth--; }
			if (resourcePath != null) resourcePrefabs[resourcePath] = prefab;
			return prefab;
		}

		/// <summary>Loads a scene at once, as the player does at start-up.</summary>
		public static void LoadScene(string name) { Load(name, false); }

		public static void Step(int frames = 1)
		{
			for (int i = 0; i < frames; i++) Frame();
		}

		public static void Wait(float seconds) { Step((int)Math.Round(seconds / 0.02f)); }

		/// <summary>A Began touch at the centre, then on the next frame an Ended touch 200 px away.</summary>
		public static void Swipe(string direction)
		{
			Vector2 centre = new Vector2(640, 360), end = centre;
			switch (direction)
			{
				case "left": end.x -= 200; break;
				case "right": end.x += 200; break;
				case "up": end.y += 200; break;
				case "down": end.y -= 200; break;
				default: throw new ArgumentException("no swipe " + direction);
			}
			touchQueue.Enqueue(new List<Touch> { new Touch { position = centre, phase = TouchPhase.Began, tapCount = 1 } });
			touchQueue.Enqueue(new List<Touch> { new Touch { position = end, phase = TouchPhase.Ended, tapCount = 1 } });
			Step(2);
		}

		public static void DoubleTap()
		{
			touchQueue.Enqueue(new List<Touch> { new Touch { position = new Vector2(640, 360), phase = TouchPhase.Began, tapCount = 2 } });
			Step();
		}

		public static void Key(string name)
		{
			nextKeys.Add(name);
			Step();
		}

		/// <summary>Presses an on-screen button for one frame, then runs one more so that what it opened
		/// is on screen; false when no button took it.</summary>
		public static bool Click(string label)
		{
			pressed = label;
			Step();
			bool taken = pressed == null;
			pressed = null;
			Step();
			return taken;
		}

		/// <summary>What the last frame showed: labels, [buttons], &lt;textures&gt;, active UI texts
		/// ([texts] of UI buttons) and (playing sounds).</summary>
		public static List<string> Screen()
		{
			List<string> lines = new List<string>(lastScreen);
			foreach (UI.Text text in Live<UI.Text>())
				if (text.IsActive() && !string.IsNullOrEmpty(text.text))
					lines.Add(ButtonOf(text) ? "[" + text.text + "]" : text.text.Trim());
			foreach (AudioSource source in Live<AudioSource>())
				if (source.isPlaying) lines.Add("(playing " + source.name + ")");
			return lines;
		}

		/// <summary>OnApplicationQuit, then every object is destroyed and nothing pending is left.</summary>
		public static void Quit()
		{
			Broadcast("OnApplicationQuit", null, false);
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null) Destroy(go);
			FlushDestroys();
			later.Clear();
			routines.Clear();
			touchQueue.Clear();
			overlaps.Clear();
			lastScreen.Clear();
			pendingLevel = null;
		}

		static UI.Button ButtonOf(UI.Text label)
		{
			return label.transform.parent ? label.transform.parent.GetComponent<UI.Button>() : null;
		}

		internal static IEnumerable<T> Live<T>() where T : Component
		{
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.activeInHierarchy)
					foreach (Component c in go.components.ToArray())
						if (c is T && !c.destroyed) yield return (T)c;
		}

		// ---- the frame

		static void Frame()
		{
			frame++;
			touches = touchQueue.Count > 0 ? touchQueue.Dequeue() : new List<Touch>();
			keys = nextKeys;
			nextKeys = new HashSet<string>();

			foreach (MonoBehaviour b in Running(false))
				if (!b.started)
				{
					b.started = true;
					Send(b, "Start", null);
				}
			// FixedUpdate runs exactly once per frame here, where Unity runs it as many times as
			// elapsed time needs, possibly none.
			Broadcast("FixedUpdate", null, true);
			// Bodies move by their velocity alone: no gravity, drag or collision response, unlike
			// Unity's physics step.
			foreach (Rigidbody body in Live<Rigidbody>())
				if (!body.isKinematic && !body.sleeping)
					body.transform.position += body.velocity * Time.fixedDeltaTime;
			Triggers();
			Broadcast("Update", null, true);
			foreach (UI.Text label in Live<UI.Text>())
				if (pressed != null && label.text == pressed && ButtonOf(label))
				{
					pressed = null;
					Guard(ButtonOf(label).onClick.Invoke);
				}
			List<Action> due = later;
			later = new List<Action>();
			foreach (Action action in due) Guard(action);
			RunCoroutines(false);
			screen = new List<string>();
			// OnGUI is sent once per frame here; Unity sends it at least for layout and repaint,
			// and again for each input event.
			Broadcast("OnGUI", null, true);
			lastScreen = screen;
			Visibility();
			RunCoroutines(true);
			FlushDestroys();
			if (pendingLevel != null)
			{
				string name = pendingLevel;
				pendingLevel = null;
				Load(name, true);
			}
		}

		/// <summary>Runs on a later frame, as the plugins' answers arrive.</summary>
		internal static void Later(Action action) { later.Add(action); }

		static void Load(string name, bool notify)
		{
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null && !go.kept) Destroy(go);
			FlushDestroys();
			levelName = name;
			levelFrame = frame;
			suspended++;
			// A name never registered makes scenes[name] throw KeyNotFoundException, outside
			// Guard, where Unity logs an error and loads nothing.
			try { scenes[name](); }
			finally { Resume(); }
			if (notify) Broadcast("OnLevelWasLoaded", sceneNames.IndexOf(name), false);
		}

		static void Resume()
		{
			if (--suspended > 0) return;
			List<GameObject> created = suspendedObjects;
			suspendedObjects = new List<GameObject>();
			foreach (GameObject go in created) Refresh(go);
		}

		static IEnumerable<MonoBehaviour> Running(bool startedOnly)
		{
			foreach (MonoBehaviour b in Live<MonoBehaviour>())
				if (b.enabledSent && (b.started || !startedOnly)) yield return b;
		}

		static void Broadcast(string message, object argument, bool startedOnly)
		{
			foreach (MonoBehaviour b in Running(startedOnly))
				if (!b.destroyed && b.enabledSent) Send(b, message, argument);
		}

		static void SendToObject(GameObject go, string message, object argument)
		{
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour && ((MonoBehaviour)c).enabledSent && !c.destroyed) Send(c, message, argument);
		}

		static void Send(Component target, string message, object argument)
		{
			MethodInfo method = FindMethod(target.GetType(), message);
			if (method == null) return;
			Guard(() => method.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { argument }));
		}

		static MethodInfo FindMethod(Type type, string message)
		{
			MethodInfo found;
			if (methods.TryGetValue((type, message), out found)) return found;
			for (Type t = type; found == null && t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					if (m.Name == message && m.GetParameters().Length <= 1)
					{
						found = m;
						break;
					}
			methods[(type, message)] = found;
			return found;
		}

		static void Guard(Action action)
		{
			try { action(); }
			catch (Exception e)
			{
				Exception inner = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
				Errors.Add(inner);
				Debug.LogException(inner);
			}
		}

		// ---- creation, activation and destruction

		internal static void Created(GameObject go)
		{
			if (prefabDepth > 0)
			{
				go.prefab = true;
				return;
			}
			objects.Add(go);
			if (suspended > 0) suspendedObjects.Add(go);
		}

		internal static void Added(Component c)
		{
			if (!c.go.prefab && suspended == 0) Refresh(c);
		}

		/// <summary>Sends Awake, OnEnable or OnDisable to what became active or inactive under go.</summary>
		internal static void Refresh(GameObject go)
		{
			if (go.prefab || suspended > 0) return;
			foreach (Component c in go.components.ToArray()) Refresh(c);
			foreach (Transform child in go.transform.children.ToArray()) Refresh(child.gameObject);
		}

		internal static void Refresh(Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b == null || b.destroyed || b.go.prefab || suspended > 0) return;
			bool active = b.go.activeInHierarchy;
			if (active && !b.awoken)
			{
				b.awoken = true;
				Send(b, "Awake", null);
			}
			bool run = active && b.enabled && !b.destroyed;
			if (run && !b.enabledSent)
			{
				b.enabledSent = true;
				Send(b, "OnEnable", null);
			}
			else if (!run && b.enabledSent)
			{
				b.enabledSent = false;
				Send(b, "OnDisable", null);
			}
		}

		internal static void Destroy(Object obj)
		{
			if (obj && !toDestroy.Contains(obj)) toDestroy.Add(obj);
		}

		static void FlushDestroys()
		{
			while (toDestroy.Count > 0)
			{
				Object[] batch = toDestroy.ToArray();
				toDestroy.Clear();
				foreach (Object obj in batch) DestroyNow(obj);
			}
			objects.RemoveAll(go => go.destroyed);
		}

		static void DestroyNow(Object obj)
		{
			if (!obj) return;
			GameObject go = obj as GameObject;
			if (go == null)
			{
				Component c = (Component)obj;
				Finish(c);
				c.go.components.Remove(c);
				return;
			}
			List<Component> all = new List<Component>(go.GetComponentsInChildren<Component>(true));
			foreach (Component c in all) Finish(c);
			foreach (Component c in all) c.go.destroyed = true;
			if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
		}

		static void Finish(Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null && b.enabledSent)
			{
				b.enabledSent = false;
				Send(b, "OnDisable", null);
			}
			if (b != null && b.awoken) Send(b, "OnDestroy", null);
			c.destroyed = true;
		}

		// ---- Instantiate

		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy;
			suspended++;
			try
			{
				copy = Clone(source, map);
				copy.name = source.name + "(Clone)";
				foreach (KeyValuePair<Object, Object> pair in map)
					if (pair.Key is Component) CopyFields((Component)pair.Key, (Component)pair.Value, map);
				if (position.HasValue) copy.transform.position = position.Value;
				if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			}
			finally { Resume(); }
			return map[original];
		}

		static GameObject Clone(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject copy = source.transform is RectTransform ? new GameObject(source.name, typeof(RectTransform)) : new GameObject(source.name);
			copy.active = source.active;
			copy.layer = source.layer;
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (Component c in source.components)
				if (c != source.transform && !c.destroyed) map[c] = copy.AddComponent(c.GetType());
			foreach (Transform child in source.transform.children)
				Clone(child.gameObject, map).transform.SetParent(copy.transform, false);
			return copy;
		}

		/// <summary>Copies the fields the engine serializes: the engine's own state, and a script's public or
		/// [SerializeField] fields; references into the copied hierarchy point at the copies.</summary>
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
			{
				bool engineType = t.Namespace != null && t.Namespace.StartsWith("UnityEngine");
				foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					if (f.IsNotSerialized || f.IsInitOnly || typeof(IDictionary).IsAssignableFrom(f.FieldType)) continue;
					if (engineType || f.IsPublic || f.IsDefined(typeof(SerializeField), false))
						f.SetValue(to, CopyValue(f.GetValue(from), map));
				}
			}
		}

		static object CopyValue(object value, Dictionary<Object, Object> map)
		{
			if (value == null || value is string || value.GetType().IsValueType) return value;
			Object unityObject = value as Object;
			if (unityObject != null)
			{
				Object mapped;
				return map.TryGetValue(unityObject, out mapped) ? mapped : value;
			}
			Array array = value as Array;
			if (array != null)
			{
				Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map), i);
				return copy;
			}
			IList list = value as IList;
			if (list != null)
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) copy.Add(CopyValue(item, map));
				return copy;
			}
			Type type = value.GetType();
			// An object of a class without [Serializable], or of a System type other than an array
			// or list, is shared by reference with the clone; Unity does not serialize such
			// fields, so its clone keeps only what the field's initializer gives.
			if (!type.IsSerializable || type.Namespace != null && type.Namespace.StartsWith("System")) return value;
			object plain = Activator.CreateInstance(type);
			foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public))
				f.SetValue(plain, CopyValue(f.GetValue(value), map));
			return plain;
		}

		// ---- coroutines

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = owner, routine = routine };
			Advance(c);
			if (!c.done) routines.Add(c);
			return c;
		}

		static void Advance(Coroutine c)
		{
			Guard(() =>
			{
				c.done = true;
				if (!c.routine.MoveNext()) return;
				c.done = false;
				c.startFrame = frame;
				WaitForSeconds wait = c.routine.Current as WaitForSeconds;
				c.until = wait == null ? 0 : Time.time + wait.seconds;
			});
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine c in routines.ToArray())
			{
				if (c.done) continue;
				// A coroutine ends only when its owner or its object is destroyed; Unity also
				// stops an object's coroutines when the object is deactivated.
				if (!c.owner || !c.owner.go)
				{
					c.done = true;
					continue;
				}
				object current = c.routine.Current;
				bool due = current is WaitForEndOfFrame ? endOfFrame
					: !endOfFrame && (current is WaitForSeconds ? Time.time >= c.until - 0.0001f : frame > c.startFrame);
				if (due) Advance(c);
			}
			routines.RemoveAll(c => c.done);
		}

		// ---- physics and visibility

		internal static List<Collider> Colliders()
		{
			List<Collider> colliders = new List<Collider>();
			foreach (Collider c in Live<Collider>())
				if (c.enabled) colliders.Add(c);
			return colliders;
		}

		/// <summary>OnTriggerEnter and OnTriggerExit for pairs of boxes that start or stop overlapping, one of
		/// them with a Rigidbody; sent to each collider's object and its Rigidbody's object.</summary>
		static void Triggers()
		{
			// Every overlapping pair counts, whether or not either collider has isTrigger set, and
			// no OnTriggerStay is sent; Unity sends collision messages instead when neither is a
			// trigger, and OnTriggerStay on each physics step.
			List<Collider> colliders = Colliders();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			foreach (Collider a in colliders)
			{
				Rigidbody bodyA = a.attachedRigidbody;
				if (bodyA == null) continue;
				foreach (Collider b in colliders)
				{
					if (a == b || b.attachedRigidbody == bodyA || Physics.ignoredLayers.Contains((a.gameObject.layer, b.gameObject.layer))) continue;
					if (b.attachedRigidbody != null && b.instanceId < a.instanceId) continue;
					if (a.bounds.Intersects(b.bounds)) now.Add(a.instanceId < b.instanceId ? (a, b) : (b, a));
				}
			}
			foreach ((Collider, Collider) pair in now)
				if (!overlaps.Contains(pair)) Touching(pair, "OnTriggerEnter");
			foreach ((Collider, Collider) pair in overlaps)
				if (!now.Contains(pair) && pair.Item1 && pair.Item2) Touching(pair, "OnTriggerExit");
			overlaps = now;
		}

		static void Touching((Collider, Collider) pair, string message)
		{
			Tell(pair.Item1, pair.Item2, message);
			Tell(pair.Item2, pair.Item1, message);
		}

		static void Tell(Collider self, Collider other, string message)
		{
			if (!self || !other) return;
			SendToObject(self.gameObject, message, other);
			Rigidbody body = self.attachedRigidbody;
			if (body != null && body.gameObject != self.gameObject) SendToObject(body.gameObject, message, other);
		}

		/// <summary>OnBecameInvisible, once, for a renderer wholly behind the main camera.</summary>
		static void Visibility()
		{
			// Unity tests each renderer against every camera's view and also sends
			// OnBecameVisible; here only bounds.max.z behind Camera.main counts, OnBecameVisible
			// is never sent, and since invisibleSent is never cleared, each renderer gets the
			// message at most once.
			Camera camera = Camera.main;
			if (camera == null) return;
			float cameraZ = camera.transform.position.z;
			foreach (Renderer r in Live<Renderer>())
				if (r.enabled && !r.invisibleSent && r.bounds.max.z < cameraZ)
				{
					r.invisibleSent = true;
					SendToObject(r.gameObject, "OnBecameInvisible", null);
				}
		}
	}
}
