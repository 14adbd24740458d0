// Stand-in for the game engine's components: screen textures and texts, placeholder art and
// sound, animation clips, and a plain rigid-body physics with box colliders and a pinhole camera.
// Only what the game's scripts call, and what the host needs to compose their scenes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>Placeholder art: a name and nothing to draw.</summary>
	public class Texture : Object { }

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { }
	}

	/// <summary>Placeholder sound: a name and nothing to play.</summary>
	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		/// <summary>How often it played; no sound is made.</summary>
		public int timesPlayed;

		public void Play() { timesPlayed++; }
		public void PlayOneShot(AudioClip clip) { timesPlayed++; }
	}

	/// <summary>
	/// A texture on the screen: it covers the rectangle centred at its transform's x and y, with
	/// its transform's x and y scale as width and height, all as fractions of the screen.
	/// </summary>
	public class GUITexture : Behaviour
	{
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);

		/// <summary>The covered rectangle in pixels from the bottom left.</summary>
		public Rect GetScreenRect()
		{
			Vector3 p = transform.position, s = transform.localScale;
			float w = s.x * Screen.width, h = s.y * Screen.height;
			return new Rect(p.x * Screen.width - w / 2, p.y * Screen.height - h / 2, w, h);
		}

		public bool HitTest(Vector3 screenPosition) { return GetScreenRect().Contains(screenPosition); }
	}

	public class GUIText : Behaviour
	{
		public string text = "";
	}

	public class AnimationState
	{
		public string name;
		public float time;
		public float speed = 1;
		public float length;
		public int layer;
		internal bool playing;

		internal AnimationState Copy() { return (AnimationState)MemberwiseClone(); }
	}

	/// <summary>
	/// Named clips of a plain length. A clip plays from its time at its speed and stops at its end
	/// (at 0 when its speed is negative), its time going back to 0.
	/// </summary>
	public class Animation : Behaviour
	{
		private Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public AnimationState this[string name]
		{
			get { AnimationState s; return states.TryGetValue(name, out s) ? s : null; }
		}

		public void AddClip(string name, float length) { states[name] = new AnimationState { name = name, length = length }; }

		/// <summary>Starts a clip unless it already plays, and stops the others on its layer.</summary>
		public bool Play(string name)
		{
			AnimationState s = this[name];
			if (s == null) return false;
			if (s.playing) return true;
			foreach (AnimationState o in states.Values)
				if (o != s && o.layer == s.layer) Halt(o);
			s.playing = true;
			return true;
		}

		public void Stop()
		{
			foreach (AnimationState s in states.Values) Halt(s);
		}

		public bool isPlaying { get { return states.Values.Any(s => s.playing); } }

		public bool IsPlaying(string name) { AnimationState s = this[name]; return s != null && s.playing; }

		private static void Halt(AnimationState s)
		{
			s.playing = false;
			s.time = 0;
		}

		internal void Advance(float dt)
		{
			foreach (AnimationState s in states.Values.Where(s => s.playing))
			{
				s.time += dt * s.speed;
				if (s.speed >= 0 ? s.time >= s.length : s.time <= 0) Halt(s);
			}
		}

		internal override Component Clone()
		{
			Animation a = (Animation)base.Clone();
			a.states = states.ToDictionary(p => p.Key, p => p.Value.Copy());
			return a;
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
	}

	/// <summary>A box: centred at its transform's position, its transform's scale in size.</summary>
	public class Collider : Component
	{
		internal Vector3 Min { get { return transform.position - transform.localScale / 2; } }
		internal Vector3 Max { get { return transform.position + transform.localScale / 2; } }

		/// <summary>
		/// Where a path from p along d first enters the box, as a share of d (from 0 up), and the
		/// axis of the face it crosses; false when it misses or starts inside.
		/// </summary>
		internal bool Enter(Vector3 p, Vector3 d, float maxShare, out float share, out int axis)
		{
			float[] o = { p.x, p.y, p.z }, dir = { d.x, d.y, d.z };
			float[] lo = { Min.x, Min.y, Min.z }, hi = { Max.x, Max.y, Max.z };
			float tIn = float.NegativeInfinity, tOut = float.PositiveInfinity;
			share = 0; axis = -1;
			bool inside = true;
			for (int i = 0; i < 3; i++)
			{
				if (o[i] <= lo[i] || o[i] >= hi[i]) inside = false;
				if (Math.Abs(dir[i]) < 1e-9f)
				{
					if (o[i] < lo[i] || o[i] > hi[i]) return false;
					continue;
				}
				float t1 = (lo[i] - o[i]) / dir[i], t2 = (hi[i] - o[i]) / dir[i];
				if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
				if (t1 > tIn) { tIn = t1; axis = i; }
				tOut = Math.Min(tOut, t2);
			}
			if (inside || axis < 0 || tIn > tOut || tIn < 0 || tIn > maxShare) return false;
			share = tIn;
			return true;
		}
	}

	public class Collision
	{
		public GameObject gameObject;
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	/// <summary>A pinhole camera at its transform, looking along +z when unrotated.</summary>
	public class Camera : Behaviour
	{
		public float fieldOfView = 60;

		public static Camera main { get { return (Camera)Object.FindObjectOfType(typeof(Camera)); } }

		/// <summary>Pixels from the screen centre per unit of sideways offset at distance 1.</summary>
		public float Focal { get { return Screen.height / 2f / (float)Math.Tan(fieldOfView * Math.PI / 360); } }

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 d = new Vector3((position.x - Screen.width / 2f) / Focal, (position.y - Screen.height / 2f) / Focal, 1);
			return new Ray(transform.position, transform.rotation * d);
		}
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);

		/// <summary>Below this speed into a face a body rests on it instead of bouncing.</summary>
		private const float RestSpeed = 0.5f;

		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			float best = float.PositiveInfinity;
			foreach (Collider c in Object.FindObjectsOfType(typeof(Collider)).Cast<Collider>())
			{
				float t; int axis;
				if (c.Enter(ray.origin, ray.direction, float.PositiveInfinity, out t, out axis) && t < best)
				{
					best = t;
					hitInfo = new RaycastHit { collider = c };
				}
			}
			return hitInfo.collider != null;
		}

		/// <summary>
		/// Moves each body one step under gravity. When it enters a box it stops on the face, the
		/// part of its velocity along the face's normal is reversed, and OnCollisionEnter is sent.
		/// </summary>
		internal static void Step(float dt)
		{
			foreach (Rigidbody body in Object.FindObjectsOfType(typeof(Rigidbody)).Cast<Rigidbody>())
			{
				Vector3 p = body.transform.position, v = body.velocity;
				Vector3 move = v * dt + gravity * (dt * dt / 2);
				Collider hit = null; float share = 1; int face = -1;
				foreach (Collider c in Object.FindObjectsOfType(typeof(Collider)).Cast<Collider>())
				{
					float t; int axis;
					if (c.gameObject != body.gameObject && c.Enter(p, move, share, out t, out axis))
					{
						hit = c; share = t; face = axis;
					}
				}
				if (hit == null)
				{
					body.transform.position = p + move;
					body.velocity = v + gravity * dt;
					continue;
				}
				float at = share * dt;
				body.transform.position = p + v * at + gravity * (at * at / 2);
				v += gravity * at;
				float normal = face == 0 ? v.x : face == 1 ? v.y : v.z;
				bool bounce = Math.Abs(normal) >= RestSpeed;
				float after = bounce ? -normal : 0;
				if (face == 0) v.x = after; else if (face == 1) v.y = after; else v.z = after;
				body.velocity = v;
				if (bounce) Runtime.Send(body.gameObject, "OnCollisionEnter", new Collision { gameObject = hit.gameObject });
			}
		}
	}
}
