// Stand-in for Unity's engine (UnityEngine): game objects and their components. A collider is an
// axis-aligned box around the transform's position.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }

		public static implicit operator bool(Object o) => (object)o != null;

		/// <summary>
		/// Copies only the name, tag, position and rotation, and logs the clone, unlike Unity,
		/// which copies every component and child.
		/// </summary>
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			GameObject clone = new GameObject(original.name + "(Clone)") { tag = original.tag };
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			Debug.Log(clone.name + " at " + position);
			return clone;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		internal List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			PlayerLoop.scene.Add(this);
		}

		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; }
		public GameObject gameObject => this;

		/// <summary>
		/// Only flips the flag, unlike Unity, which also sends OnEnable or OnDisable.
		/// </summary>
		public void SetActive(bool value) => activeSelf = value;

		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

		/// <summary>
		/// Sends no Awake, unlike Unity, which calls it as the component is added.
		/// </summary>
		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			if (activeSelf)
				(component as MonoBehaviour)?.Send("OnEnable");
			return component;
		}

		/// <summary>
		/// A message that no behaviour handles is skipped silently, unlike Unity's default, which
		/// logs an error.
		/// </summary>
		internal void SendMessage(string message, object value)
		{
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
				behaviour.Send(message, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public Rigidbody rigidbody => gameObject.GetComponent<Rigidbody>();
		public Collider collider => gameObject.GetComponent<Collider>();
		public AudioSource audio => gameObject.GetComponent<AudioSource>();

		public override string name
		{
			get => gameObject.name;
			set => gameObject.name = value;
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		public static void print(object message) => Debug.Log(message);

		// Messages reach private methods by name, as Unity's do.
		internal void Send(string message, params object[] args)
		{
			MethodInfo method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			method?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : args, null);
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;

		public void Translate(float x, float y, float z, Space relativeTo)
		{
			Vector3 move = new Vector3(x, y, z);
			position += relativeTo == Space.Self ? rotation * move : move;
		}

		public void LookAt(Transform target) => rotation = Quaternion.LookRotation(target.position - position);
	}

	public class Rigidbody : Component
	{
		public bool freezeRotation;
		public float drag;
		public Vector3 velocity;

		// One physics step's force on a mass of 1, fading out at the radius, away from a centre
		// moved down by the upwards modifier.
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier)
		{
			float distance = Vector3.Distance(transform.position, explosionPosition);
			if (distance > explosionRadius)
				return;
			Vector3 away = (transform.position - explosionPosition + Vector3.up * upwardsModifier).normalized;
			velocity += away * (explosionForce * (1 - distance / explosionRadius) * Time.fixedDeltaTime);
		}
	}

	public class Collider : Component
	{
		public bool isTrigger;
		public Vector3 size = new Vector3(1, 1, 1);
		internal Vector3 min => transform.position - size / 2;
		internal Vector3 max => transform.position + size / 2;
	}

	public class Collision
	{
		internal Collision(Collider collider) => this.collider = collider;

		public Collider collider { get; }
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Component
	{
		public void PlayOneShot(AudioClip clip) => Debug.Log("sound: " + clip.name);
	}

	public class GUIText : Component
	{
		public string text = "";
		public int fontSize;
	}

	// Placed by its transform in screen fractions, then by pixelInset.
	public class GUITexture : Component
	{
		public Rect pixelInset;

		public bool HitTest(Vector3 screenPosition)
		{
			float x = transform.position.x * Screen.width + pixelInset.x, y = transform.position.y * Screen.height + pixelInset.y;
			return screenPosition.x >= x && screenPosition.x < x + pixelInset.width && screenPosition.y >= y && screenPosition.y < y + pixelInset.height;
		}
	}

	// Orthographic: orthographicSize is half the height it sees.
	public class Camera : Component
	{
		public float orthographicSize = 5;

		/// <summary>
		/// The first camera in the scene, unlike Unity, which takes the first enabled camera tagged
		/// MainCamera.
		/// </summary>
		public static Camera main => PlayerLoop.Components<Camera>().FirstOrDefault();

		public Ray ScreenPointToRay(Vector3 position)
		{
			float unit = 2 * orthographicSize / Screen.height;
			Vector3 offset = new Vector3((position.x - Screen.width / 2f) * unit, (position.y - Screen.height / 2f) * unit, 0);
			return new Ray(transform.position + transform.rotation * offset, transform.rotation * Vector3.forward);
		}
	}
}
