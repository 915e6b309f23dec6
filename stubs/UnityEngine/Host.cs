// Stand-in for the game engine (Unity): the driver that the host program (example/) and the tests
// call in the engine's place. It holds the scene, loads levels through the builders the host
// registers, and runs frames: Awake, Start, FixedUpdate, trigger events, Update, LateUpdate, OnGUI,
// then due destroys and a pending level load.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
	public static class Host
	{
		public static Dictionary<int, Action> levels = new Dictionary<int, Action>();
		public static bool quit;
		public static List<Exception> errors = new List<Exception>();
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static List<(Object obj, float at)> destroys = new List<(Object, float)>();
		internal static int pendingLevel = -1;
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		public static IEnumerable<GameObject> Scene() => objects.Where(g => !g.destroyed && !g.prefab).ToArray();

		// Keeps an object and its children out of the scene, for Instantiate to copy.
		public static GameObject Prefab(GameObject g)
		{
			g.prefab = true;
			foreach (Transform c in g.transform.children) Prefab(c.gameObject);
			return g;
		}

		// Every scene object goes; the level's builder makes the new ones. Static fields stay.
		public static void Load(int level)
		{
			foreach (GameObject g in objects)
			{
				g.destroyed = true;
				foreach (Component c in g.components) c.destroyed = true;
			}
			objects.Clear();
			behaviours.Clear();
			destroys.Clear();
			Physics.contacts.Clear();
			pendingLevel = -1;
			Application.loadedLevel = level;
			levels[level]();
		}

		public static void Run(int frames)
		{
			for (int i = 0; i < frames && !quit; i++) Frame();
		}

		public static void Frame()
		{
			Time.frameCount++;
			// Each frame here adds a fixed 0.02 s of game time, scaled by timeScale, and runs
			// FixedUpdate once while time runs. The engine's deltaTime follows the real frame
			// rate, and it may run FixedUpdate zero or several times in a frame.
			Time.deltaTime = 0.02f * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.realtimeSinceStartup += 0.02f;
			GUI.calls.Clear();
			GUI.used.Clear();
			MonoBehaviour[] all = behaviours.ToArray();
			// Awake waits for the start of the next frame after a script is added or its object is
			// activated, and no OnEnable follows it. The engine calls Awake at once and then
			// OnEnable.
			foreach (MonoBehaviour b in all)
				if (!b.awoken && InScene(b) && b.gameObject.activeInHierarchy)
				{
					b.awoken = true;
					Send(b, "Awake", null);
				}
			foreach (MonoBehaviour b in all)
				if (Running(b) && !b.started)
				{
					b.started = true;
					Send(b, "Start", null);
				}
			if (Time.timeScale > 0)
			{
				Each(all, "FixedUpdate");
				Physics.Triggers();
			}
			Each(all, "Update");
			Each(all, "LateUpdate");
			Each(all, "OnGUI");
			Input.previous = new HashSet<KeyCode>(Input.keys);
			foreach (var d in destroys.ToArray())
				if (d.at <= Time.time)
				{
					destroys.Remove(d);
					DestroyNow(d.obj);
				}
			if (pendingLevel >= 0) Load(pendingLevel);
		}

		static bool InScene(Component c) => !c.destroyed && !c.gameObject.prefab && !c.gameObject.destroyed;
		static bool Running(MonoBehaviour b) => b.awoken && InScene(b) && b.enabled && b.gameObject.activeInHierarchy;
		static void Each(MonoBehaviour[] all, string message)
		{
			foreach (MonoBehaviour b in all)
				if (Running(b) && b.started) Send(b, message, null);
		}

		// Finds the message by name, private or public, with or without its parameter.
		internal static void Send(MonoBehaviour b, string message, object arg)
		{
			Type type = b.GetType();
			if (!methods.TryGetValue((type, message), out MethodInfo m))
			{
				for (Type k = type; m == null && k != typeof(MonoBehaviour); k = k.BaseType)
					m = k.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == message && x.GetParameters().Length <= 1);
				methods[(type, message)] = m;
			}
			if (m == null) return;
			try
			{
				m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg });
			}
			catch (TargetInvocationException e)
			{
				// The engine logs a script's exception and goes on with the frame.
				errors.Add(e.InnerException);
				Debug.LogException(e.InnerException);
			}
		}

		internal static void DestroyNow(Object o)
		{
			if (o is null || o.destroyed) return;
			o.destroyed = true;
			if (o is GameObject g)
			{
				foreach (Transform c in g.transform.children.ToArray()) DestroyNow(c.gameObject);
				foreach (Component c in g.components) c.destroyed = true;
				g.transform.parent?.children.Remove(g.transform);
				objects.Remove(g);
			}
			else if (o is Component c)
			{
				c.gameObject.components.Remove(c);
			}
		}

		// Copies an object with its children and components into the scene, pointing every
		// reference that led inside the original at the matching part of the copy.
		internal static T Copy<T>(T original, Transform parent, bool place, Vector3 position, Quaternion rotation) where T : Object
		{
			GameObject root = original is Component oc ? oc.gameObject : original as GameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = Clone(root, map);
			foreach (KeyValuePair<Object, Object> p in map)
				if (p.Key is Component from && !(from is Transform)) CopyFields(from, (Component)p.Value, map);
			copy.transform.SetParent(parent, false);
			if (place)
			{
				copy.transform.position = position;
				copy.transform.rotation = rotation;
			}
			return (T)map[original];
		}

		static GameObject Clone(GameObject g, Dictionary<Object, Object> map)
		{
			// The copy keeps the original's name, where the engine's Instantiate appends (Clone)
			// to it.
			GameObject n = new GameObject(g.name);
			n.tag = g.tag;
			n.SetActive(g.activeSelf);
			map[g] = n;
			foreach (Component c in g.components)
			{
				Component nc = c is Transform ? (c is RectTransform ? n.AddComponent<RectTransform>() : n.transform) : n.AddComponent(c.GetType());
				if (c is Behaviour b) ((Behaviour)nc).isEnabled = b.isEnabled;
				map[c] = nc;
			}
			Transform t = g.transform, nt = n.transform;
			nt.localPosition = t.localPosition;
			nt.localRotation = t.localRotation;
			nt.localScale = t.localScale;
			if (t is RectTransform rt && nt is RectTransform nrt)
			{
				nrt.anchorMin = rt.anchorMin;
				nrt.anchorMax = rt.anchorMax;
				nrt.sizeDelta = rt.sizeDelta;
				nrt.anchoredPosition3D = rt.anchoredPosition3D;
			}
			foreach (Transform child in t.children)
				Clone(child.gameObject, map).transform.SetParent(nt, false);
			return n;
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			// Every instance field is copied, private ones included, where the engine copies only
			// serialized fields and leaves the rest at their initial values.
			for (Type k = from.GetType(); k != typeof(MonoBehaviour) && k != typeof(Behaviour) && k != typeof(Component); k = k.BaseType)
				foreach (FieldInfo f in k.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					f.SetValue(to, Map(f.GetValue(from), map));
		}

		static object Map(object v, Dictionary<Object, Object> map)
		{
			switch (v)
			{
				case Object o:
					return map.TryGetValue(o, out Object n) ? n : o;
				case Array a:
					Array na = (Array)a.Clone();
					for (int i = 0; i < a.Length; i++) na.SetValue(Map(a.GetValue(i), map), i);
					return na;
				case UnityAction d:
					return d.Target is Object t && map.TryGetValue(t, out Object nt) ? Delegate.CreateDelegate(typeof(UnityAction), nt, d.Method) : d;
				case UnityEvent e:
					UnityEvent ne = (UnityEvent)Activator.CreateInstance(e.GetType());
					foreach (UnityAction call in e.calls) ne.AddListener((UnityAction)Map(call, map));
					return ne;
				case IList l:
					IList nl = (IList)Activator.CreateInstance(l.GetType());
					foreach (object x in l) nl.Add(Map(x, map));
					return nl;
				default:
					return v;
			}
		}
	}
}
