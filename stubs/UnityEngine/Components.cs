// Stand-in for the Unity engine's built-in components (UnityEngine, UnityEngine.UI): each keeps
// the state that the game sets and reads, and records what was played, with no rendering or sound.
using System.Linq;

namespace UnityEngine
{
	/// <summary>Missing art: the host makes blank sprites with Blank.</summary>
	public sealed class Sprite : Object
	{
		public Bounds bounds { get; private set; }
		public static Sprite Blank(string name, float width = 1, float height = 1)
		{
			return new Sprite { name = name, bounds = new Bounds { size = new Vector3(width, height, 0) } };
		}
	}

	public sealed class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public bool mute { get; set; }
		public bool isPlaying { get; private set; }
		/// <summary>The clip last started by Play or PlayOneShot.</summary>
		public AudioClip lastPlayed { get; private set; }
		public void Play() { isPlaying = true; lastPlayed = clip; }
		public void PlayOneShot(AudioClip clip) { isPlaying = true; lastPlayed = clip; }
		public void Stop() { isPlaying = false; }
	}

	public struct AnimatorStateInfo
	{
		readonly string state;
		internal AnimatorStateInfo(string state) { this.state = state; }
		public bool IsName(string name) { return state == name; }
	}

	public class Animator : Behaviour
	{
		/// <summary>The state last played, and how many times Play was called.</summary>
		public string state { get; private set; }
		public int playCount { get; private set; }
		public void Play(string stateName) { state = stateName; playCount++; }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(state); }
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		/// <summary>Every particle emitted so far.</summary>
		public int particleCount { get; private set; }
		public void Play() { isPlaying = true; }
		public void Emit(int count) { particleCount += count; }
	}

	public class Renderer : Component
	{
		public string sortingLayerName { get; set; } = "Default";
	}

	/// <summary>A plain mapping: one world unit per screen unit, z the depth in front of the camera.</summary>
	public class Camera : Behaviour
	{
		static readonly Camera plain = new Camera();
		/// <summary>The camera on the active object tagged MainCamera, else a plain one.</summary>
		public static Camera main
		{
			get
			{
				GameObject g = GameObject.FindGameObjectsWithTag("MainCamera").FirstOrDefault(o => o.GetComponent<Camera>() != null);
				return g != null ? g.GetComponent<Camera>() : plain;
			}
		}
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return new Vector3(position.x, position.y, position.z + (gameObject != null ? transform.position.z : 0));
		}
	}

	public class CanvasGroup : Component
	{
		public float alpha { get; set; } = 1;
		public bool interactable { get; set; } = true;
		public bool blocksRaycasts { get; set; } = true;
	}
}

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
	}

	public class Text : Behaviour
	{
		public string text { get; set; } = "";
	}

	public class Slider : Behaviour
	{
		public float value { get; set; }
	}

	public class Button : Behaviour { }
}
