// Stand-in for Unity's UnityEngine: the frame loop, time, input, saved settings, resources,
// triggers and the small components that src/ uses. It does only what the game's scripts need.
// Host is the stand-in's own side, what Unity's player does: it runs frames and builds scenes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Host
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> toDestroy = new List<Object>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		internal static List<GameObject> Live() { return objects.Where(g => g.activeInHierarchy).ToList(); }

		/// <summary>Runs one frame of the given length: Start, Update, triggers, then the frame's Destroy calls.</summary>
		public static void Frame(float seconds)
		{
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			List<Behaviour> behaviours = Live().SelectMany(g => g.components).OfType<Behaviour>().ToList();
			foreach (Behaviour b in behaviours.Where(b => b.Live && !b.started))
			{
				b.started = true;
				b.Send("Start");
			}
			foreach (Behaviour b in behaviours.Where(b => b.started && b.Live))
				b.Send("Update");
			Triggers();
			while (toDestroy.Count > 0)
			{
				List<Object> now = toDestroy.ToList();
				toDestroy.Clear();
				now.ForEach(DestroyNow);
			}
			Input.down = false;
		}

		/// <summary>Takes the GameObject and its children out of the scene: they get no messages until Instantiate copies them in.</summary>
		public static GameObject MakePrefab(GameObject go)
		{
			go.isPrefab = true;
			return go;
		}

		/// <summary>Presses mouse button 0 for the next frame.</summary>
		public static void Click() { Input.down = true; }

		/// <summary>Destroys every object as Destroy does and clears PlayerPrefs and the time.</summary>
		public static void Reset()
		{
			foreach (GameObject g in objects.Where(g => g.transform.parent == null).ToList())
				DestroyNow(g);
			toDestroy.Clear();
			touching.Clear();
			Resources.cache.Clear();
			PlayerPrefs.values.Clear();
			Time.time = Time.deltaTime = 0;
			Time.timeScale = 1;
			Input.down = false;
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj == null)
				return;
			if (obj is Component c && !(c is Transform))
			{
				Kill(c);
				c.go.components.Remove(c);
				return;
			}
			GameObject go = (obj as GameObject) ?? ((Component)obj).gameObject;
			List<GameObject> tree = go.Tree().ToList();
			foreach (GameObject g in tree)
				g.components.ToList().ForEach(Kill);
			foreach (GameObject g in tree)
			{
				g.destroyed = true;
				objects.Remove(g);
			}
			go.transform.parent?.children.Remove(go.transform);
		}

		static void Kill(Component c)
		{
			if (c.awake && c.Live)
				c.Send("OnDisable");
			if (c.awake)
				c.Send("OnDestroy");
			c.destroyed = true;
		}

		static void Triggers()
		{
			List<Collider> colliders = Live().SelectMany(g => g.components).OfType<Collider>().Where(c => c.enabled).OrderBy(c => c.id).ToList();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					if ((a.isTrigger || b.isTrigger) && a.go != b.go && a.Overlaps(b))
						now.Add((a, b));
				}
			foreach ((Collider, Collider) p in now)
				Send(p, touching.Contains(p) ? "OnTriggerStay" : "OnTriggerEnter");
			foreach ((Collider a, Collider b) p in touching)
				if (!now.Contains(p) && p.a.Live && p.b.Live)
					Send(p, "OnTriggerExit");
			touching = now;
		}

		static void Send((Collider a, Collider b) p, string message)
		{
			foreach (MonoBehaviour m in p.a.go.components.OfType<MonoBehaviour>().ToList())
				m.Send(message, p.b);
			foreach (MonoBehaviour m in p.b.go.components.OfType<MonoBehaviour>().ToList())
				m.Send(message, p.a);
		}
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float timeScale { get; set; } = 1;
	}

	public static class Input
	{
		internal static bool down;
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
	}

	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, int> values = new Dictionary<string, int>();
		public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out int v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
	}

	public static class Resources
	{
		internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

		/// <summary>A TextAsset comes from Resources/path.txt beside the build; a component type from a prefab named after the path.</summary>
		public static T Load<T>(string path) where T : Object
		{
			if (typeof(T) == typeof(TextAsset))
			{
				string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
				return File.Exists(file) ? new TextAsset(File.ReadAllText(file)) as T : null;
			}
			if (!cache.TryGetValue(path, out Object prefab))
				cache[path] = prefab = Host.MakePrefab(new GameObject(path)).AddComponent(typeof(T));
			return prefab as T;
		}
	}

	public class TextAsset : Object
	{
		public string text { get; }
		internal TextAsset(string text) { this.text = text; }
	}

	public class Sprite : Object { }

	public class TextMesh : Component
	{
		public string text;
	}

	public class Camera : Behaviour
	{
		public static Camera main { get { return FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled); } }
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class Collider : Behaviour
	{
		public bool isTrigger;
		internal virtual Vector3 Size { get { return Vector3.zero; } }
		internal virtual Vector3 Center { get { return transform.position; } }

		internal bool Overlaps(Collider o)
		{
			Vector3 d = Center - o.Center, r = (Size + o.Size) * 0.5f;
			return Math.Abs(d.x) <= r.x && Math.Abs(d.y) <= r.y && Math.Abs(d.z) <= r.z;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		internal override Vector3 Size { get { return size; } }
		internal override Vector3 Center { get { return transform.position + center; } }
	}

	/// <summary>Drawing gizmos is the editor's: nothing is drawn here.</summary>
	public static class Gizmos
	{
		public static Color color { get; set; }
		public static void DrawWireSphere(Vector3 center, float radius) { }
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();
		public static int Range(int min, int max) { return random.Next(min, max); }
	}

	public static class Mathf
	{
		public static float MoveTowards(float current, float target, float maxDelta)
		{
			return Math.Abs(target - current) <= maxDelta ? target : current + Math.Sign(target - current) * maxDelta;
		}
	}
}
