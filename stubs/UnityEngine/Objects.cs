// Stand-in for the game engine's object model: objects with a name and components, the scripts'
// base classes with the old component shortcuts, finding, copying and destroying objects, and
// messages sent by name. Written from the calls that the game's scripts make.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		private string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static implicit operator bool(Object o) { return (object)o != null; }

		/// <summary>The first live component of the type in the loaded scene, or null.</summary>
		public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }

		public static Object[] FindObjectsOfType(Type type)
		{
			return Runtime.Scene.SelectMany(g => g.components).Where(type.IsInstanceOfType).ToArray();
		}

		/// <summary>A copy of a prefab object and of its components, placed in the scene.</summary>
		public static Object Instantiate(Object original)
		{
			GameObject source = (GameObject)original;
			GameObject copy = new GameObject(source.name + "(Clone)", false);
			foreach (Component c in source.components)
				if (!(c is Transform))
					copy.Attach(c.Clone());
			copy.transform.position = source.transform.position;
			copy.transform.rotation = source.transform.rotation;
			copy.transform.localScale = source.transform.localScale;
			Runtime.Scene.Add(copy);
			foreach (MonoBehaviour b in copy.components.OfType<MonoBehaviour>())
				Runtime.Awake(b);
			return copy;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = (GameObject)Instantiate(original);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		public static void Destroy(Object obj) { Runtime.Scene.Remove((GameObject)obj); }

		public override string ToString() { return name + " (" + GetType().Name + ")"; }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name) : this(name, true) { }

		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			Attach(new Transform());
			if (inScene) Runtime.Scene.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return (Transform)components[0]; } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		internal void Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			Attach(c);
			return c;
		}

		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }

		/// <summary>Calls the named method, private ones too, on each script of the object.</summary>
		public void SendMessage(string methodName)
		{
			if (!Runtime.Send(this, methodName))
				Debug.Log("SendMessage " + methodName + " has no receiver on " + name);
		}

		/// <summary>The first object of the loaded scene with that name, or null.</summary>
		public static GameObject Find(string name) { return Runtime.Scene.FirstOrDefault(g => g.name == name); }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public GUITexture guiTexture { get { return gameObject.guiTexture; } }
		public GUIText guiText { get { return gameObject.guiText; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public Animation animation { get { return gameObject.animation; } }

		public override string name { get { return gameObject == null ? GetType().Name : gameObject.name; } }

		internal virtual Component Clone() { return (Component)MemberwiseClone(); }
	}

	public class Behaviour : Component
	{
		private bool isEnabled = true;

		public bool enabled { get { return isEnabled; } set { isEnabled = value; } }
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		/// <summary>Moves by the offset given in the object's own axes.</summary>
		public void Translate(float x, float y, float z) { position += rotation * new Vector3(x, y, z); }

		/// <summary>Turns the object so that its +z points at the target.</summary>
		public void LookAt(Vector3 target)
		{
			Vector3 d = target - position;
			double yaw = Math.Atan2(d.x, d.z) * 180 / Math.PI;
			double pitch = -Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z)) * 180 / Math.PI;
			rotation = Quaternion.Euler((float)pitch, (float)yaw, 0);
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		/// <summary>Runs the routine to its first yield now, and on from there frame by frame.</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine c = new Coroutine(this, routine);
			Runtime.Coroutines.Add(c);
			c.Step();
			return c;
		}

		/// <summary>Calls the named method after time seconds of game time, then every repeatRate.</summary>
		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Runtime.Invokes.Add(new Runtime.Invoke { owner = this, method = methodName, due = Runtime.GameTime + time, rate = repeatRate });
		}

		private static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		/// <summary>Calls the named method, private ones too, declared here or in a base script.</summary>
		internal bool Call(string method, params object[] args)
		{
			string key = GetType().FullName + "." + method + "/" + args.Length;
			MethodInfo m;
			if (!methods.TryGetValue(key, out m))
			{
				for (Type t = GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(i => i.Name == method && i.GetParameters().Length == args.Length);
				methods[key] = m;
			}
			if (m == null) return false;
			// As in the engine, a script's exception is logged and the frame goes on.
			try { m.Invoke(this, args); }
			catch (TargetInvocationException e) { Console.WriteLine("Exception in " + GetType().Name + "." + method + ": " + e.InnerException); }
			return true;
		}

		internal override Component Clone()
		{
			MonoBehaviour b = (MonoBehaviour)base.Clone();
			b.awoken = b.started = false;
			return b;
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>A running coroutine: it waits on game time, on a WWW answer, or for the next frame.</summary>
	public class Coroutine
	{
		internal readonly MonoBehaviour owner;
		private readonly IEnumerator routine;
		private float resumeAt;
		private WWW www;
		internal bool done;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; this.routine = routine; }

		internal bool Ready { get { return www != null ? www.isDone : Runtime.GameTime >= resumeAt; } }

		internal void Step()
		{
			www = null;
			resumeAt = 0;
			if (!routine.MoveNext()) { done = true; return; }
			if (routine.Current is WaitForSeconds) resumeAt = Runtime.GameTime + ((WaitForSeconds)routine.Current).seconds;
			www = routine.Current as WWW;
		}
	}
}
