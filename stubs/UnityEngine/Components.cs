// Stand-in for the Unity 4 engine's built-in components. Nothing is simulated, rendered or heard:
// each keeps what is set on it, as DESIGN.md's rule 4 says.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AnimationState
	{
		public float speed = 1f;
		public static implicit operator bool(AnimationState s) { return s != null; }
	}

	/// <summary>Clips are blank placeholders of no length: they play and end at once.</summary>
	public class Animation : Behaviour, IEnumerable
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		/// <summary>The clips played, in order (what the screen would show).</summary>
		public readonly List<string> played = new List<string>();

		public AnimationState this[string clip]
		{
			get
			{
				AnimationState state;
				if (!states.TryGetValue(clip, out state)) states[clip] = state = new AnimationState();
				return state;
			}
		}

		public bool Play(string clip) { played.Add(clip); return true; }
		public void CrossFade(string clip) { played.Add(clip); }
		public AnimationState CrossFadeQueued(string clip) { played.Add(clip); return this[clip]; }
		public AnimationState PlayQueued(string clip) { played.Add(clip); return this[clip]; }
		public bool IsPlaying(string clip) { return false; }
		public void Stop() { } // a blank clip has already ended

		public IEnumerator GetEnumerator() { return new List<AnimationState>(states.Values).GetEnumerator(); }
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1f;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = clip != null; }
		public void Stop() { isPlaying = false; }
	}

	public static class AudioListener
	{
		public static float volume = 1f;
	}

	public class Material
	{
		public Vector2 mainTextureOffset;
		public Vector2 mainTextureScale = new Vector2(1, 1);
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
	}

	public class TrailRenderer : Renderer { }

	public class ParticleSystem : Component
	{
		public float duration = 1f;
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider { }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool isKinematic;
	}

	public class NavMeshAgent : Behaviour
	{
		public float speed;
		public Vector3 destination;
		public bool SetDestination(Vector3 target) { destination = target; return true; }
		public void Stop() { } // nothing moves here
		public void Resume() { }
	}

	public class Camera : Behaviour
	{
		public static Camera mainCamera
		{
			get
			{
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
					if (go.GetComponent<Camera>() != null) return go.GetComponent<Camera>();
				return null;
			}
		}
	}
}
