// Stand-in for the Unity engine: collider boxes, rigidbody, camera, audio, animation, particles,
// gizmos (no-ops) and the editor attributes. Clips are placeholders without length.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	// A box (one unit unless sized) at its transform, scaled by the transform's scale.
	public class Collider : Component {
		static int nextId;
		[NonSerialized] internal int id = ++nextId;
		public Vector3 size = Vector3.one;
		public Vector3 center = Vector3.zero;

		internal bool HasBody() {
			for (Transform t = transform; t != null; t = t.parent) if (t.gameObject.GetComponent<Rigidbody>()) return true;
			return false;
		}

		internal bool Overlaps(Collider o) {
			Vector3 s1 = Vector3.Scale(size, transform.lossyScale), s2 = Vector3.Scale(o.size, o.transform.lossyScale);
			Vector3 d = (transform.position + center) - (o.transform.position + o.center);
			return Math.Abs(d.x) < (Math.Abs(s1.x) + Math.Abs(s2.x)) / 2 - 1e-4f
				&& Math.Abs(d.y) < (Math.Abs(s1.y) + Math.Abs(s2.y)) / 2 - 1e-4f
				&& Math.Abs(d.z) < (Math.Abs(s1.z) + Math.Abs(s2.z)) / 2 - 1e-4f;
		}
	}

	public class BoxCollider : Collider { }

	public class Rigidbody : Component {
		public void WakeUp() { }
	}

	public class Camera : Behaviour {
		public float orthographicSize = 5;
	}

	public class AnimationClip : Object { }
	public class AudioClip : Object { }

	public class Animation : Behaviour {
		Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
		string playing;
		int playFrame = -1;

		public bool playAutomatically { get; set; } = true;

		public void AddClip(AnimationClip clip, string newName) { clips[newName] = clip; }

		// A placeholder clip has no length: it plays until the next frame.
		public bool Play(string animation) {
			if (!clips.ContainsKey(animation)) return false;
			playing = animation;
			playFrame = Engine.frame;
			return true;
		}

		public bool Play() { return playing != null && Play(playing); }
		public void Stop() { playFrame = -1; }
		public bool isPlaying { get { return playFrame >= 0 && playFrame == Engine.frame; } }
		public bool IsPlaying(string name) { return isPlaying && playing == name; }
	}

	public class AudioSource : Behaviour {
		int playFrame = -1;
		bool playing;

		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1;
		public bool mute { get; set; }
		public bool loop { get; set; }

		// A placeholder clip has no length: a one-shot ends on the next frame, a loop plays on.
		public bool isPlaying { get { return playing && clip != null && (loop || playFrame == Engine.frame); } }
		public void Play() { playing = true; playFrame = Engine.frame; }
		public void Stop() { playing = false; }
		public void Pause() { playing = false; }
	}

	public class ParticleEmitter : Component {
		public bool emit { get; set; } = true;
		public void Emit() { }
	}

	public static class Gizmos {
		public static Color color { get; set; }
		public static void DrawIcon(Vector3 center, string name) { }
		public static void DrawLine(Vector3 from, Vector3 to) { }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute {
		public AddComponentMenu(string menuName) { }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }
}
