// Unity engine stand-in: the components the game's scripts use. They record their state and
// draw, play or simulate nothing; Host.cs runs triggers and taps from the colliders.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}

	// No physics: a force moves nothing.
	public class Rigidbody : Component
	{
		/// <summary>
		/// AddForce does nothing here; Unity's Rigidbody would accelerate the body.
		/// </summary>
		public void AddForce(Vector3 force) { }
	}

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		public Material material;
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}

	public class Sprite : Object { }
	public class Material : Object { }

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
		public float characterSize = 1f;
		public int fontSize;
	}

	public class AnimationState
	{
		public float speed = 1f;
		public float normalizedTime;
	}

	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		internal string played;
		public bool isPlaying { get; private set; }

		public AnimationState this[string name]
		{
			get
			{
				AnimationState state;
				if (!states.TryGetValue(name, out state)) states[name] = state = new AnimationState();
				return state;
			}
		}

		/// <summary>
		/// isPlaying turns true and never back to false. In Unity it ends when the clip finishes,
		/// and the same holds for AudioSource here.
		/// </summary>
		public bool Play() { isPlaying = true; return true; }
		public bool Play(string animation) { played = animation; return Play(); }

		internal override Component Copy()
		{
			Animation copy = (Animation)base.Copy();
			copy.states = new Dictionary<string, AnimationState>();
			return copy;
		}
	}

	public class Animator : Behaviour
	{
		internal string state, trigger;
		public void Play(string stateName) { state = stateName; }
		public void SetTrigger(string name) { trigger = name; }
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class GUITexture : Behaviour
	{
		public Color color = Color.white;
		public Rect pixelInset;
	}

	// An orthographic view of orthographicSize around the camera's position.
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;

		public static Camera main
		{
			get
			{
				GameObject tagged = GameObject.FindGameObjectWithTag("MainCamera");
				return tagged == null ? null : tagged.GetComponent<Camera>();
			}
		}

		public float aspect { get { return (float)Screen.width / Screen.height; } }

		public Vector3 ViewportToWorldPoint(Vector3 viewport)
		{
			// Always orthographic here and ignores the camera's rotation, while Unity uses the
			// camera's projection and rotation.
			Vector3 p = transform.position;
			return new Vector3(p.x + (viewport.x - 0.5f) * 2f * orthographicSize * aspect,
			                   p.y + (viewport.y - 0.5f) * 2f * orthographicSize, p.z + viewport.z);
		}

		internal Vector3 WorldToScreenPoint(Vector3 world)
		{
			Vector3 p = transform.position;
			return new Vector3(((world.x - p.x) / (2f * orthographicSize * aspect) + 0.5f) * Screen.width,
			                   ((world.y - p.y) / (2f * orthographicSize) + 0.5f) * Screen.height, 0f);
		}
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public static class Resources
	{
		// A file with that path and any extension under Application.dataPath/Resources, or null.
		public static Object Load(string path)
		{
			string folder = Path.Combine(Application.dataPath, "Resources", Path.GetDirectoryName(path));
			if (!Directory.Exists(folder)) return null;
			foreach (string file in Directory.GetFiles(folder, Path.GetFileName(path) + ".*"))
				return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
			return null;
		}
	}
}
