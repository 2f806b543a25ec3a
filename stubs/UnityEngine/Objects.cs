// Stand-in for the engine: scene objects, their components and the messages sent to scripts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		// Clones the original's GameObject with all its components and their field values; the clone
		// is awake at once.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Component source = (Component)original;
			GameObject copy = source.gameObject.Clone();
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			copy.Awake();
			return copy.components[source.gameObject.components.IndexOf(source)];
		}

		// The object goes at the end of the frame.
		public static void Destroy(Object obj)
		{
			((GameObject)obj).destroyed = true;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		internal readonly List<Component> components = new List<Component>();
		internal bool destroyed;

		public GameObject(string name) : this(name, true)
		{
		}

		GameObject(string name, bool withTransform)
		{
			this.name = name;
			Engine.objects.Add(this);
			if (withTransform)
			{
				transform = (Transform)AddComponent(typeof(Transform));
			}
		}

		public Animation animation => GetComponent<Animation>();
		public Renderer renderer => GetComponent<Renderer>();

		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name);

		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent need in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (!components.Any(need.type.IsInstanceOfType))
				{
					AddComponent(need.type);
				}
			}
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		internal GameObject Clone()
		{
			GameObject copy = new GameObject(name + "(Clone)", false) { tag = tag };
			foreach (Component c in components)
			{
				Component k = c.Clone(copy);
				copy.components.Add(k);
				if (k is Transform t)
				{
					copy.transform = t;
				}
			}
			return copy;
		}

		internal IEnumerable<MonoBehaviour> behaviours => components.OfType<MonoBehaviour>().ToArray();

		internal void Awake()
		{
			foreach (MonoBehaviour b in behaviours.Where(b => !b.awoken))
			{
				b.awoken = true;
				b.Send("Awake");
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		internal bool awoken, started;

		public Transform transform => gameObject.transform;
		public Renderer renderer => gameObject.GetComponent<Renderer>();
		public Animation animation => gameObject.GetComponent<Animation>();
		public Camera camera => gameObject.GetComponent<Camera>();
		public Collider collider => gameObject.GetComponent<Collider>();
		public Rigidbody rigidbody => gameObject.GetComponent<Rigidbody>();

		internal Component Clone(GameObject owner)
		{
			Component c = (Component)MemberwiseClone();
			c.gameObject = owner;
			c.awoken = c.started = false;
			return c;
		}
	}

	// Only world space is used.
	public enum Space { World }

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Vector3 forward
		{
			get => rotation * Vector3.forward;
			set => rotation = Quaternion.Euler(-MathF.Atan2(value.y, MathF.Sqrt(value.x * value.x + value.z * value.z)) * Mathf.Rad2Deg, MathF.Atan2(value.x, value.z) * Mathf.Rad2Deg, 0);
		}

		public void Rotate(Vector3 eulers, Space relativeTo)
		{
			rotation = Quaternion.Euler(eulers) * rotation;
		}
	}

	public class MonoBehaviour : Component
	{
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine c = new Coroutine { routine = routine, owner = this };
			c.Step();
			if (!c.done)
			{
				Engine.coroutines.Add(c);
			}
			return c;
		}

		// Calls the script's method of that name, if it has one; one that returns IEnumerator runs as
		// a coroutine.
		internal void Send(string message, params object[] args)
		{
			if (GetType().GetMethod(message)?.Invoke(this, args) is IEnumerator routine)
			{
				StartCoroutine(routine);
			}
		}
	}

	public class Coroutine
	{
		internal IEnumerator routine;
		internal MonoBehaviour owner;
		internal bool done;

		// `yield return null` waits a frame; a yielded Coroutine is waited for until it is done.
		internal void Step()
		{
			if (!(routine.Current is Coroutine inner && !inner.done))
			{
				done = !routine.MoveNext();
			}
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public readonly Type type;
		public RequireComponent(Type type) { this.type = type; }
	}

	public class Material : Object
	{
		public Vector2 mainTextureScale;
	}

	// A blank placeholder: only a name, no art.
	public class Texture : Object
	{
	}

	public class Renderer : Component
	{
		public Material material;
	}

	public class Collider : Component
	{
		public Vector3 size = Vector3.one;
		public Bounds bounds => new Bounds(transform.position, new Vector3(size.x * transform.localScale.x, size.y * transform.localScale.y, size.z * transform.localScale.z));
	}

	// Plain physics: forces change the velocity, drag slows it, nothing blocks it.
	public class Rigidbody : Component
	{
		const float drag = 2;
		public Vector3 velocity;
		Vector3 force;

		public void AddForce(Vector3 f)
		{
			force += f;
		}

		internal void Step(float dt)
		{
			velocity = (velocity + force * dt) * MathF.Max(0, 1 - drag * dt);
			force = Vector3.zero;
			transform.position += velocity * dt;
		}
	}

	public enum QueueMode { CompleteOthers, PlayNow }

	// A clip is only a name; each plays for a second of game time.
	public class Animation : Component
	{
		const float length = 1;
		public string[] queue = new string[0];
		float time;

		public bool isPlaying => queue.Length > 0;

		public void PlayQueued(string clip, QueueMode mode)
		{
			if (mode == QueueMode.PlayNow)
			{
				queue = new string[0];
				time = 0;
			}
			queue = queue.Append(clip).ToArray();
		}

		internal void Advance(float dt)
		{
			if (isPlaying && (time += dt) >= length)
			{
				queue = queue.Skip(1).ToArray();
				time = 0;
			}
		}
	}

	public class Camera : Component
	{
		// Field of view in degrees, near (n) and far (r) clip distances.
		const float fieldOfView = 60, n = 0.3f, r = 1000;
		Matrix4x4? projection;

		// Perspective from the field of view and the screen's aspect until a script sets its own.
		public Matrix4x4 projectionMatrix
		{
			get
			{
				if (projection is Matrix4x4 p)
				{
					return p;
				}
				float f = 1 / MathF.Tan(fieldOfView * Mathf.Deg2Rad / 2);
				Matrix4x4 m = new Matrix4x4();
				m[0] = f * Screen.height / Screen.width;
				m[5] = f;
				m[10] = -(r + n) / (r - n);
				m[11] = -1;
				m[14] = -2 * r * n / (r - n);
				return m;
			}
			set => projection = value;
		}

		// World to camera space, which looks down its -z axis.
		public Matrix4x4 worldToCameraMatrix
		{
			get
			{
				Matrix4x4 local = new Matrix4x4();
				Vector3[] columns = { transform.rotation * Vector3.right, transform.rotation * Vector3.up, -(transform.rotation * Vector3.forward), transform.position };
				for (int c = 0; c < 4; c++)
				{
					local[4 * c] = columns[c].x;
					local[4 * c + 1] = columns[c].y;
					local[4 * c + 2] = columns[c].z;
					local[4 * c + 3] = c == 3 ? 1 : 0;
				}
				return local.inverse;
			}
		}
	}
}
