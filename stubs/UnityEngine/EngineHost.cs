// Stand-in for the Unity engine: the frame loop that Unity's player runs, and the host's controls,
// called only by example/ and the tests (reset, frames, key and mouse presses, and the records of
// what the game asked of the device).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		static readonly List<GameObject> unloading = new List<GameObject>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
		internal static bool mouseUp;
		internal static double now;
		static int frame;
		internal static System.Random random = new System.Random(0);
		internal static string dataPath = Path.Combine(AppContext.BaseDirectory, "PersistentData");

		public static readonly List<string> loadedLevels = new List<string>();
		public static readonly List<string> openedURLs = new List<string>();
		public static readonly List<string> movies = new List<string>();
		public static bool quit;
		public static int vibrations;

		internal sealed class Routine
		{
			internal IEnumerator body;
			internal int frame;
			internal double resumeAt;
		}

		/// <summary>
		/// A new start of the program: every object, record and plug-in state is forgotten, and
		/// PlayerPrefs are read again from the file under persistentDataPath.
		/// </summary>
		public static void Reset(string persistentDataPath)
		{
			foreach (GameObject g in objects) g.destroyed = true;
			objects.Clear(); destroyQueue.Clear(); unloading.Clear();
			loadedLevels.Clear(); openedURLs.Clear(); movies.Clear();
			keysUp.Clear(); mouseUp = false; quit = false; vibrations = 0;
			now = 0; frame = 0; random = new System.Random(0);
			dataPath = persistentDataPath;
			PlayerPrefs.Reset();
			Application.loadedLevelName = null;
			Screen.width = 800; Screen.height = 480; Screen.resolutions = new Resolution[0];
			PlayGameServices.Reset(); Parse.ParseUser.Reset(); GoodAD.Close(); Lobi.Reset();
		}

		/// <summary>Released at the end of the next frame.</summary>
		public static void PressKey(KeyCode key) { keysUp.Add(key); }
		public static void ClickMouse() { mouseUp = true; }

		/// <summary>Frames of 0.02 s until the time has passed.</summary>
		public static void Run(double seconds)
		{
			double end = now + seconds - 1e-9;
			while (now < end) Frame();
		}

		/// <summary>
		/// One frame: the time moves on, pending Starts, Updates, coroutines, then at the end the
		/// scene unloads and destroys; the pressed keys are released.
		/// </summary>
		public static void Frame(double seconds = 0.02)
		{
			frame++;
			now += seconds;
			Time.deltaTime = (float)seconds;
			MonoBehaviour[] all = objects.ToArray().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray();
			foreach (MonoBehaviour b in all)
				if (!b.started && Live(b)) { b.started = true; Send(b, "Start"); }
			foreach (MonoBehaviour b in all)
				if (b.started && Live(b)) Send(b, "Update");
			foreach (MonoBehaviour b in all)
				foreach (Routine r in b.coroutines.ToArray())
					if (Live(b) && b.coroutines.Contains(r) && r.frame < frame && now >= r.resumeAt) Advance(b, r);
			foreach (GameObject g in unloading)
				if (!Kept(g)) destroyQueue.Add(g);
			unloading.Clear();
			while (destroyQueue.Count > 0)
			{
				Object o = destroyQueue[0];
				destroyQueue.RemoveAt(0);
				Remove(o);
			}
			keysUp.Clear();
			mouseUp = false;
		}

		static bool Live(MonoBehaviour b) => !b.gameObject.destroyed && b.enabled && b.gameObject.activeInHierarchy;

		static bool Kept(GameObject g)
		{
			for (Transform t = g.transform; t != null; t = t.parent)
				if (t.gameObject.kept) return true;
			return false;
		}

		static void Remove(Object o)
		{
			if (o is Component c) { c.gameObject.components.Remove(c); return; }
			GameObject g = (GameObject)o;
			if (g.destroyed) return;
			if (g.activeSelf) g.SetActive(false);
			foreach (GameObject d in g.Tree().ToArray()) { d.destroyed = true; objects.Remove(d); }
			g.transform.parent = null;
		}

		internal static void Load(string name, bool additive)
		{
			loadedLevels.Add(name);
			if (additive) return;
			Application.loadedLevelName = name;
			unloading.AddRange(objects);
		}

		/// <summary>Runs a coroutine to its next yield: null waits a frame, WaitForSeconds its time, and a finished AsyncOperation nothing.</summary>
		internal static void Advance(MonoBehaviour owner, Routine r)
		{
			object y;
			do
			{
				if (!r.body.MoveNext()) { owner.coroutines.Remove(r); return; }
				y = r.body.Current;
			} while (y is AsyncOperation);
			r.frame = frame;
			r.resumeAt = now + (y is WaitForSeconds w ? w.seconds : 0);
		}

		/// <summary>Calls a behaviour's method by name, private too; false when it has none.</summary>
		internal static bool Send(MonoBehaviour b, string name, object value = null)
		{
			Type type = b.GetType();
			if (!methods.TryGetValue((type, name), out MethodInfo m))
			{
				for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
				methods[(type, name)] = m;
			}
			if (m == null) return false;
			m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { value }, null);
			return true;
		}
	}
}
