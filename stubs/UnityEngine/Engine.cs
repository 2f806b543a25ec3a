// Stand-in for the engine: the scene and the frame loop. The host sets `sceneBuilder`, calls Load(0)
// once, then Frame() for each frame, with Input, Screen and GUI.tap set before it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Engine
	{
		// Builds scene n from its objects; statics keep their values, as in the engine.
		public static Action<int> sceneBuilder;
		public static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static int? pendingLevel;
		static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		// Every object is awake after the scene is built, in creation order.
		public static void Load(int level)
		{
			pendingLevel = null;
			objects.Clear();
			coroutines.Clear();
			touching.Clear();
			Application.loadedLevel = level;
			sceneBuilder(level);
			foreach (GameObject o in objects.ToArray())
			{
				o.Awake();
			}
		}

		static void Send(string message, IEnumerable<GameObject> to)
		{
			foreach (MonoBehaviour b in to.ToArray().SelectMany(o => o.behaviours))
			{
				b.Send(message);
			}
		}

		public static void Frame()
		{
			foreach (MonoBehaviour b in objects.ToArray().SelectMany(o => o.behaviours).Where(b => !b.started))
			{
				b.started = true;
				b.Send("Start");
			}
			Send("FixedUpdate", objects);
			Physics();
			Send("Update", objects);
			foreach (GameObject o in objects.ToArray())
			{
				o.animation?.Advance(Time.deltaTime);
			}
			foreach (Coroutine c in coroutines.ToArray())
			{
				c.Step();
			}
			Send("LateUpdate", objects);
			Send("OnPreCull", objects.Where(o => o.GetComponent<Camera>() != null));
			GUI.drawn.Clear();
			Send("OnGUI", objects);
			GUI.tap = null;
			Input.keysDown.Clear();
			objects.RemoveAll(o => o.destroyed);
			coroutines.RemoveAll(c => c.done || c.owner.gameObject.destroyed);
			if (pendingLevel is int n)
			{
				Load(n);
			}
		}

		// Moves each Rigidbody by its forces, then sends OnTriggerEnter to an object whose collider
		// its collider has just come to overlap.
		static void Physics()
		{
			foreach (Rigidbody body in objects.ToArray().Select(o => o.GetComponent<Rigidbody>()).Where(r => r != null))
			{
				body.Step(Time.deltaTime);
				Collider mine = body.collider;
				foreach (GameObject o in objects.ToArray())
				{
					Collider other = o.GetComponent<Collider>();
					if (other == null || other == mine)
					{
						continue;
					}
					if (!mine.bounds.Intersects(other.bounds))
					{
						touching.Remove((mine, other));
					}
					else if (touching.Add((mine, other)))
					{
						foreach (MonoBehaviour b in o.behaviours)
						{
							b.Send("OnTriggerEnter", mine);
						}
					}
				}
			}
		}
	}
}
