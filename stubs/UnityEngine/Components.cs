// Stands in for the Unity engine: physics, sound, animation, terrain and rendering components, with only what the game's scripts call.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class Rigidbody : Component {
		public Vector3 velocity;
		public bool useGravity;
	}

	/// <summary>
	/// A collider is a box around its object's position, sized by the object's scale.
	/// </summary>
	public class Collider : Component {
		public bool enabled = true;
		public bool isTrigger;
		internal virtual Vector3 Extent() => Vector3.zero;
	}

	public class SphereCollider : Collider {
		public float radius = 0.5f;

		internal override Vector3 Extent() {
			Vector3 s = transform.lossyScale;
			return new Vector3(1, 1, 1) * radius * System.Math.Max(System.Math.Abs(s.x), System.Math.Max(System.Math.Abs(s.y), System.Math.Abs(s.z)));
		}
	}

	public class BoxCollider : Collider {
		public Vector3 size = new Vector3(1, 1, 1);

		internal override Vector3 Extent() {
			Vector3 e = Vector3.Scale(size, transform.lossyScale) / 2;
			return new Vector3(System.Math.Abs(e.x), System.Math.Abs(e.y), System.Math.Abs(e.z));
		}
	}

	/// <summary>
	/// There is no sound device here: nothing is heard.
	/// </summary>
	public class AudioSource : Behaviour {
		public bool mute;
		public void Play() { }
	}

	/// <summary>
	/// Nothing is drawn: the clip named last is the one playing, and each clip played has a state.
	/// </summary>
	public class Animation : Behaviour, IEnumerable {
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		string playing;

		public void Play(string clip) {
			playing = clip;
			if (!states.ContainsKey(clip)) states[clip] = new AnimationState();
		}

		public bool IsPlaying(string clip) => playing == clip;
		public IEnumerator GetEnumerator() => states.Values.GetEnumerator();
	}

	public class AnimationState {
		public float speed = 1;
	}

	public class Terrain : Behaviour {
		public TerrainData terrainData = new TerrainData();
	}

	public class TerrainData : Object {
	}

	public class MeshRenderer : Component {
	}

	public class MeshFilter : Component {
	}

	public class ParticleSystem : Component {
	}

	public class GUITexture : Behaviour {
		public Color color;
	}

	/// <summary>
	/// Nothing renders here: a material's values are kept and not drawn.
	/// </summary>
	public class Material : Object {
		Dictionary<string, float> floats = new Dictionary<string, float>();
		public void SetFloat(string name, float value) => floats[name] = value;
	}

	public static class RenderSettings {
		public static Material skybox;
		public static float ambientIntensity;
	}
}
