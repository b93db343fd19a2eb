// Stand-in for Unity's engine (UnityEngine): physics, input, time, the app, PlayerPrefs and the
// player loop, which the host drives.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public struct RaycastHit
	{
		public Collider collider;
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			Vector3 o = ray.origin, d = ray.direction;
			foreach (Collider box in PlayerLoop.Components<Collider>())
			{
				float near = 0, far = maxDistance;
				if (Slab(o.x, d.x, box.min.x, box.max.x, ref near, ref far) && Slab(o.y, d.y, box.min.y, box.max.y, ref near, ref far) && Slab(o.z, d.z, box.min.z, box.max.z, ref near, ref far))
				{
					hitInfo.collider = box;
					maxDistance = near;
				}
			}
			return hitInfo.collider;
		}

		// Narrows [near, far], the ray's stretch inside the box.
		private static bool Slab(float origin, float direction, float min, float max, ref float near, ref float far)
		{
			if (direction == 0)
				return origin >= min && origin <= max;
			float a = (min - origin) / direction, b = (max - origin) / direction;
			near = Math.Max(near, Math.Min(a, b));
			far = Math.Min(far, Math.Max(a, b));
			return near <= far;
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			return PlayerLoop.Components<Collider>().Where(box => Vector3.Distance(position, new Vector3(Math.Clamp(position.x, box.min.x, box.max.x), Math.Clamp(position.y, box.min.y, box.max.y), Math.Clamp(position.z, box.min.z, box.max.z))) <= radius).ToArray();
		}
	}

	public enum TouchPhase
	{
		Began,
		Ended
	}

	public enum KeyCode
	{
		Escape = 27
	}

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	// The host sets a frame's touches and released keys.
	public static class Input
	{
		public static Touch[] touches = new Touch[0];
		public static List<KeyCode> keysUp = new List<KeyCode>();

		public static int touchCount => touches.Length;

		public static Touch GetTouch(int index) => touches[index];

		public static bool GetMouseButtonUp(int button) => button == 0 && touches.Any(touch => touch.phase == TouchPhase.Ended);

		public static bool GetKeyUp(KeyCode key) => keysUp.Contains(key);
	}

	public static class Time
	{
		public static float fixedDeltaTime = 0.02f;
		public static float timeScale = 1;

		/// <summary>
		/// Always 0.02 seconds times timeScale, unlike Unity, where deltaTime is the real time the
		/// last frame took.
		/// </summary>
		public static float deltaTime => fixedDeltaTime * timeScale;
		public static float timeSinceLevelLoad { get; internal set; }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 960 by 540, unlike Unity, which reports the real screen.
		/// </summary>
		public static int width => 960;
		public static int height => 540;
	}

	public static class Application
	{
		public static bool isEditor;
		// The host's builder for each level, in place of a scene.
		public static Dictionary<int, Action> levels = new Dictionary<int, Action>();

		public static int loadedLevel { get; internal set; }
		public static bool hasQuit { get; private set; }

		// At the frame's end, as in Unity.
		public static void LoadLevel(int index) => PlayerLoop.pendingLevel = index;

		public static void OpenURL(string url) => Debug.Log("open " + url);

		public static void Quit()
		{
			hasQuit = true;
			PlayerLoop.Broadcast("OnApplicationQuit");
		}
	}

	// Kept as "key=value" lines in the working folder.
	public static class PlayerPrefs
	{
		public static string path = "PlayerPrefs.txt";
		private static Dictionary<string, int> ints;

		private static Dictionary<string, int> Ints => ints ??= File.Exists(path) ? File.ReadAllLines(path).Select(line => line.Split('=')).ToDictionary(pair => pair[0], pair => int.Parse(pair[1])) : new Dictionary<string, int>();

		public static int GetInt(string key) => Ints.GetValueOrDefault(key);

		public static void SetInt(string key, int value) => Ints[key] = value;

		/// <summary>
		/// Values reach the file only through Save, unlike Unity, which also writes them when the
		/// app quits.
		/// </summary>
		public static void Save() => File.WriteAllLines(path, Ints.Select(pair => pair.Key + "=" + pair.Value));

		public static void DeleteAll()
		{
			ints = new Dictionary<string, int>();
			File.Delete(path);
		}
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public static class PlayerLoop
	{
		internal static List<GameObject> scene = new List<GameObject>();
		internal static int pendingLevel = -1;
		private static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		internal static List<T> Components<T>() where T : Component => scene.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<T>()).ToList();

		public static void Broadcast(string message, params object[] args)
		{
			foreach (MonoBehaviour behaviour in Components<MonoBehaviour>())
				behaviour.Send(message, args);
		}

		public static void Run(float seconds)
		{
			for (int frame = 0; frame < Math.Round(seconds / Time.fixedDeltaTime); frame++)
				Frame();
		}

		public static void Frame()
		{
			Load();
			foreach (MonoBehaviour behaviour in Components<MonoBehaviour>().Where(b => !b.started))
			{
				behaviour.started = true;
				behaviour.Send("Start");
			}
			Broadcast("Update");
			Broadcast("LateUpdate");
			// Physics steps once per frame, after Update and LateUpdate, and moves bodies by
			// velocity alone, with no gravity or drag; in Unity physics runs before Update and a
			// Rigidbody falls under gravity by default.
			foreach (Rigidbody body in Components<Rigidbody>())
				body.transform.position += body.velocity * Time.deltaTime;
			Contacts();
			Time.timeSinceLevelLoad += Time.deltaTime;
			Input.touches = new Touch[0];
			Input.keysUp.Clear();
			Load();
		}

		// Both boxes of a pair that begins to overlap, one with a Rigidbody, get the message.
		private static void Contacts()
		{
			// Only starting overlaps are reported and boxes pass through each other, unlike Unity,
			// which also sends stay and exit messages and pushes solid bodies apart.
			List<Collider> boxes = Components<Collider>();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < boxes.Count; i++)
			{
				for (int j = i + 1; j < boxes.Count; j++)
				{
					Collider a = boxes[i], b = boxes[j];
					if ((a.rigidbody == null && b.rigidbody == null) || !(a.min.x < b.max.x && b.min.x < a.max.x && a.min.y < b.max.y && b.min.y < a.max.y && a.min.z < b.max.z && b.min.z < a.max.z))
						continue;
					now.Add((a, b));
					if (touching.Contains((a, b)))
						continue;
					bool trigger = a.isTrigger || b.isTrigger;
					a.gameObject.SendMessage(trigger ? "OnTriggerEnter" : "OnCollisionEnter", trigger ? (object)b : new Collision(b));
					b.gameObject.SendMessage(trigger ? "OnTriggerEnter" : "OnCollisionEnter", trigger ? (object)a : new Collision(a));
				}
			}
			touching = now;
		}

		private static void Load()
		{
			if (pendingLevel < 0)
				return;
			Broadcast("OnDisable");
			scene.Clear();
			touching.Clear();
			Application.loadedLevel = pendingLevel;
			pendingLevel = -1;
			Time.timeSinceLevelLoad = 0;
			Application.levels[Application.loadedLevel]();
		}
	}
}
