// A plain stand-in for the Unity engine, which can't be had here: its frame loop, input, time and
// UI texts and images, only as far as the game's scripts, the example and the tests need them.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Time
	{
		public static float fixedDeltaTime { get { return 0.02f; } }
		public static float deltaTime { get { return 0.02f; } }
	}

	public enum KeyCode { Q, W }

	public static class Input
	{
		static HashSet<string> buttons = new HashSet<string>();
		static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		static Dictionary<string, float> axes = new Dictionary<string, float>();

		// The stand-in's own: presses a button (Fire1, Cancel) or key, or holds an axis
		// (Horizontal, Vertical), for the next frame.
		public static void press(string button) { buttons.Add(button); }
		public static void press(KeyCode key) { keys.Add(key); }
		public static void hold(string axis, float value) { axes[axis] = value; }

		public static bool GetButtonDown(string button) { return buttons.Contains(button); }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
		public static float GetAxis(string axis) { return axes.TryGetValue(axis, out float v) ? v : 0; }
		public static float GetAxisRaw(string axis) { return GetAxis(axis); }

		internal static void release()
		{
			buttons.Clear();
			keys.Clear();
			axes.Clear();
		}
	}

	// The stand-in's own frame loop, which the example and the tests run.
	public static class Engine
	{
		// The scene; an object taken out of it is an asset, such as a prefab.
		public static List<GameObject> objects = new List<GameObject>();
		internal static List<GameObject> doomed = new List<GameObject>();
		static HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
		static HashSet<(SphereCollider, SphereCollider)> touching = new HashSet<(SphereCollider, SphereCollider)>();

		// Empties the scene for a new one.
		public static void reset()
		{
			objects.Clear();
			doomed.Clear();
			started.Clear();
			touching.Clear();
			Input.release();
		}

		// One frame: Start, FixedUpdate and physics for each physics step (none in a frame that
		// comes sooner than the next step), Update, then the frame's destroys.
		public static void frame(int physicsSteps = 1)
		{
			call("Start");
			for (int i = 0; i < physicsSteps; i++)
			{
				call("FixedUpdate");
				physics();
			}
			call("Update");
			foreach (GameObject o in doomed.Distinct().ToList())
			{
				foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>())
					send(b, "OnDestroy");
				o.destroyed = true;
				objects.Remove(o);
			}
			doomed.Clear();
			Input.release();
		}

		static void call(string message)
		{
			foreach (MonoBehaviour b in objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList())
				if (b.gameObject.activeInHierarchy && (message == "Start" ? started.Add(b) : started.Contains(b)))
					send(b, message);
		}

		// The messages are private methods, found by name.
		static void send(MonoBehaviour b, string message, params object[] args)
		{
			MethodInfo m = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null)
				m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null);
		}

		// Each body moves by its velocity; where its collider starts or stops overlapping a
		// trigger, both objects are told.
		static void physics()
		{
			List<GameObject> live = objects.Where(o => o.activeInHierarchy).ToList();
			foreach (GameObject o in live)
			{
				Rigidbody body = o.GetComponent<Rigidbody>();
				if (body != null)
					o.transform.localPosition = o.transform.localPosition + body.velocity * Time.fixedDeltaTime;
			}
			List<SphereCollider> colliders = live.Select(o => o.GetComponent<SphereCollider>()).Where(c => c != null).ToList();
			var now = new HashSet<(SphereCollider, SphereCollider)>();
			foreach (SphereCollider c in colliders.Where(c => c.GetComponent<Rigidbody>() != null))
				foreach (SphereCollider t in colliders)
					if (t.isTrigger && t != c && (t.transform.position - c.transform.position).magnitude < c.radius + t.radius)
						now.Add((c, t));
			foreach (var pair in now.Except(touching))
				tell(pair.Item1, pair.Item2, "OnTriggerEnter");
			foreach (var pair in touching.Except(now))
				tell(pair.Item1, pair.Item2, "OnTriggerExit");
			touching = now;
		}

		static void tell(Collider a, Collider b, string message)
		{
			foreach (var (to, other) in new[] { (a, b), (b, a) })
				if (to.gameObject.activeInHierarchy)
					foreach (MonoBehaviour m in to.gameObject.components.OfType<MonoBehaviour>().ToList())
						send(m, message, other);
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text;
	}

	public class Image : Component
	{
		public Sprite sprite;
	}
}
