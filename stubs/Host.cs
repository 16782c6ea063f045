// Unity engine stand-in: the host side. It registers and loads scenes, runs frames in Unity's
// order (Awake, Start, mouse events, Update, coroutines, triggers, Destroy, scene load) and feeds
// taps and touches. The example and the tests drive the game through it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public static class Host
	{
		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public float wake;
			public int frame;
		}

		internal static List<GameObject> objects = new List<GameObject>();
		internal static string pendingScene;
		static List<string> sceneOrder = new List<string>();
		static Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static List<GameObject> doomed = new List<GameObject>();
		static List<Routine> routines = new List<Routine>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static List<(int frame, Action input)> inputs = new List<(int, Action)>();
		static int frame;

		public static string scene { get; private set; }

		public static void Reset()
		{
			foreach (GameObject g in objects.ToArray()) Kill(g);
			objects.Clear();
			sceneOrder.Clear();
			builders.Clear();
			doomed.Clear();
			routines.Clear();
			touching.Clear();
			inputs.Clear();
			frame = 0;
			Time.time = 0f;
			scene = pendingScene = null;
			Screen.width = 1280;
			Screen.height = 720;
			Random.generator = new System.Random(1);
			PlayerPrefs.DeleteAll();
		}

		// Scenes take their build index in the order they are added.
		public static void AddScene(string name, Action build)
		{
			sceneOrder.Add(name);
			builders[name] = build;
		}

		public static void SetScreen(int width, int height)
		{
			Screen.width = width;
			Screen.height = height;
		}

		// Takes a host-made object and its children out of the scene: not found, not run, until
		// Instantiate copies it in.
		public static GameObject Prefab(GameObject root)
		{
			foreach (Transform t in root.transform.GetComponentsInChildren<Transform>())
				objects.Remove(t.gameObject);
			return root;
		}

		public static void LoadScene(string name)
		{
			foreach (GameObject g in objects.ToArray())
				if (!Root(g).kept) Kill(g);
			touching.Clear();
			scene = name;
			builders[name]();
			foreach (GameObject g in objects.ToArray())
				if (Root(g).kept) g.SendMessage("OnLevelWasLoaded", sceneOrder.IndexOf(name));
		}

		public static void Step(int frames = 1)
		{
			for (int i = 0; i < frames; i++) Frame();
		}

		public static void Run(float seconds) { Step((int)Math.Round(seconds * 60f)); }

		// OnMouseDown on the next frame and OnMouseUp on the one after, at the object's screen point.
		public static void Tap(GameObject target)
		{
			Press(target, ScreenPoint(target));
			inputs.Add((frame + 2, () => Mouse(target, "OnMouseUp", ScreenPoint(target))));
		}

		public static void Press(GameObject target, Vector2 at)
		{
			inputs.Add((frame + 1, () => { Input.mouseDown = true; Mouse(target, "OnMouseDown", at); }));
		}

		public static void Release(GameObject target, Vector2 at)
		{
			inputs.Add((frame + 1, () => Mouse(target, "OnMouseUp", at)));
		}

		public static void TapScreen(Vector2 at)
		{
			inputs.Add((frame + 1, () => { Input.mouseDown = true; Input.mousePosition = at; }));
		}

		public static void Touch(params Touch[] touches)
		{
			inputs.Add((frame + 1, () => Input.touches = touches));
		}

		static Vector2 ScreenPoint(GameObject target)
		{
			Camera camera = Camera.main;
			if (camera == null) return new Vector2(Screen.width / 2f, Screen.height / 2f);
			return camera.WorldToScreenPoint(target.transform.position);
		}

		static void Mouse(GameObject target, string message, Vector2 at)
		{
			Input.mousePosition = at;
			BoxCollider box = target.GetComponent<BoxCollider>();
			// The message goes straight to the given target if it has an enabled BoxCollider, with
			// no raycast from the point. Unity instead picks the topmost collider of any shape
			// under the pointer, so here a covered object still gets the tap.
			if (Alive(target) && target.activeInHierarchy && box != null && box.enabled)
				target.SendMessage(message);
		}

		internal static List<GameObject> Active()
		{
			return objects.FindAll(g => !g.destroyed && g.activeInHierarchy);
		}

		static GameObject Root(GameObject g)
		{
			while (g.transform.parent != null) g = g.transform.parent.gameObject;
			return g;
		}

		static bool Alive(GameObject g) { return !g.destroyed && !g.dying; }

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> found = new List<MonoBehaviour>();
			foreach (GameObject g in objects.ToArray())
				if (Alive(g) && g.activeInHierarchy)
					foreach (Component c in g.components.ToArray())
						if (c is MonoBehaviour) found.Add((MonoBehaviour)c);
			return found;
		}

		static void Frame()
		{
			frame++;
			// Time advances by exactly Time.deltaTime each frame, while Unity measures real frame
			// time.
			Time.time = frame * Time.deltaTime;
			foreach (var input in inputs.FindAll(i => i.frame == frame)) input.input();
			inputs.RemoveAll(i => i.frame <= frame);

			bool again = true;
			while (again)
			{
				again = false;
				foreach (MonoBehaviour b in Behaviours())
					if (!b.awoken && Alive(b.gameObject)) { b.awoken = again = true; Call(b, "Awake"); }
				if (again) continue;
				foreach (MonoBehaviour b in Behaviours())
					if (!b.started && b.enabled && Alive(b.gameObject)) { b.started = again = true; Call(b, "Start"); }
			}

			foreach (MonoBehaviour b in Behaviours())
				if (b.started && b.enabled && Alive(b.gameObject)) Call(b, "Update");

			foreach (Routine r in routines.ToArray())
			{
				if (!Alive(r.owner.gameObject)) routines.Remove(r);
				else if (r.frame < frame && Time.time >= r.wake - 0.0001f && !Advance(r)) routines.Remove(r);
			}

			Triggers();

			foreach (GameObject g in doomed.ToArray()) Kill(g);
			doomed.Clear();
			if (pendingScene != null)
			{
				string next = pendingScene;
				pendingScene = null;
				LoadScene(next);
			}
			Input.mouseDown = false;
			Input.touches = new Touch[0];
		}

		// Each pair of colliders that starts to overlap, one a trigger and a Rigidbody on one side.
		static void Triggers()
		{
			List<(BoxCollider box, Rigidbody body)> boxes = new List<(BoxCollider, Rigidbody)>();
			foreach (GameObject g in Active())
				if (Alive(g))
					foreach (Component c in g.components)
						if (c is BoxCollider && ((BoxCollider)c).enabled) boxes.Add(((BoxCollider)c, Body((Collider)c)));

			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			List<(Collider, Collider)> entered = new List<(Collider, Collider)>();
			for (int i = 0; i < boxes.Count; i++)
				for (int j = i + 1; j < boxes.Count; j++)
				{
					BoxCollider a = boxes[i].box, b = boxes[j].box;
					if ((!a.isTrigger && !b.isTrigger) || boxes[i].body == boxes[j].body || !Overlap(a, b)) continue;
					now.Add((a, b));
					if (!touching.Contains((a, b))) entered.Add((a, b));
				}
			touching = now;
			// Only OnTriggerEnter is sent here. Unity also sends OnTriggerStay while a pair
			// overlaps and OnTriggerExit when it parts.
			foreach (var (a, b) in entered)
			{
				a.gameObject.SendMessage("OnTriggerEnter", b);
				b.gameObject.SendMessage("OnTriggerEnter", a);
			}
		}

		static Rigidbody Body(Collider c)
		{
			Rigidbody body = null;
			for (Transform t = c.transform; t != null && body == null; t = t.parent) body = t.GetComponent<Rigidbody>();
			return body;
		}

		static bool Overlap(BoxCollider a, BoxCollider b)
		{
			Vector3 d = (a.transform.position + a.center) - (b.transform.position + b.center);
			// An axis-aligned test on world positions and sizes that ignores rotation and scale,
			// which Unity's box colliders both apply.
			return Math.Abs(d.x) * 2 < Math.Abs(a.size.x) + Math.Abs(b.size.x)
				&& Math.Abs(d.y) * 2 < Math.Abs(a.size.y) + Math.Abs(b.size.y)
				&& Math.Abs(d.z) * 2 < Math.Abs(a.size.z) + Math.Abs(b.size.z);
		}

		// Private lifecycle and message methods are called by name, as Unity does.
		internal static void Call(Component target, string method, object value = null)
		{
			MethodInfo m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null) return;
			try { m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { value }); }
			catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			Routine r = new Routine { owner = owner, body = body };
			if (Advance(r)) routines.Add(r);
		}

		static bool Advance(Routine r)
		{
			r.frame = frame;
			if (!r.body.MoveNext()) return false;
			WaitForSeconds wait = r.body.Current as WaitForSeconds;
			r.wake = wait == null ? 0f : Time.time + wait.seconds;
			return true;
		}

		internal static void Destroy(GameObject target)
		{
			foreach (Transform t in target.transform.GetComponentsInChildren<Transform>())
				t.gameObject.dying = true;
			doomed.Add(target);
		}

		static void Kill(GameObject target)
		{
			if (target.destroyed) return;
			foreach (Transform t in target.transform.GetComponentsInChildren<Transform>())
			{
				t.gameObject.destroyed = true;
				foreach (Component c in t.gameObject.components) c.destroyed = true;
				objects.Remove(t.gameObject);
			}
			Transform parent = target.transform.parent;
			if (parent != null) parent.children.Remove(target.transform);
		}

		internal static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = Copy(original);
			copy.name = original.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (MonoBehaviour b in copy.transform.GetComponentsInChildren<MonoBehaviour>())
				if (b.gameObject.activeInHierarchy) { b.awoken = true; Call(b, "Awake"); }
			return copy;
		}

		static GameObject Copy(GameObject original)
		{
			GameObject copy = new GameObject(original.name) { tag = original.tag, active = original.active };
			copy.transform.localScale = original.transform.localScale;
			copy.transform.rotation = original.transform.rotation;
			foreach (Component c in original.components)
			{
				if (c is Transform) continue;
				Component k = c.Copy();
				k.destroyed = false;
				if (k is MonoBehaviour) ((MonoBehaviour)k).awoken = ((MonoBehaviour)k).started = false;
				copy.Attach(k);
			}
			foreach (Transform child in original.transform.children)
			{
				GameObject part = Copy(child.gameObject);
				part.transform.parent = copy.transform;
				part.transform.local = child.local;
			}
			return copy;
		}
	}
}
