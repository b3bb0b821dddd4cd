// Stand-in for the Unity engine: the few engine types that the scripts call, and Engine, which
// plays the engine's part: the scene, its frames and the Invoke and Destroy calls that come due.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 left => new Vector3(-1, 0, 0);
		public static Vector3 right => new Vector3(1, 0, 0);
		public static Vector3 forward => new Vector3(0, 0, 1);
		public static Vector3 back => new Vector3(0, 0, -1);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		/// <summary>
		/// Trailing zeros are dropped, giving (5, 0, 0) where Unity's Vector3.ToString shows fixed
		/// decimals.
		/// </summary>
		public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
	}

	public static class Time
	{
		public static float deltaTime;
	}

	public static class Random
	{
		static System.Random numbers = new System.Random();

		public static void InitState(int seed) => numbers = new System.Random(seed);
		public static int Range(int min, int max) => numbers.Next(min, max);
	}

	public class Object
	{
		public static void Destroy(Object obj, float t)
		{
			// Only a GameObject can be destroyed here; a component throws InvalidCastException,
			// whereas Unity removes just that component.
			GameObject gone = (GameObject)obj;
			Engine.Later(t, gone, () => Engine.objects.Remove(gone));
		}
	}

	public class GameObject : Object
	{
		public string name;
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T added = new T { gameObject = this };
			components.Add(added);
			return added;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public static GameObject Find(string name) => Engine.objects.Find(o => o.name == name);
		public static GameObject FindWithTag(string tag) => Engine.objects.Find(o => o.tag == tag);
		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(o => o.tag == tag).ToArray();

		public void SendMessage(string methodName, object value)
		{
			foreach (MonoBehaviour script in components.OfType<MonoBehaviour>())
			{
				script.Call(methodName, value);
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Vector3 eulerAngles;

		public void Translate(Vector3 translation) => position += translation;

		public void Rotate(Vector3 eulers)
		{
			Vector3 turned = eulerAngles + eulers;
			// Angles are added and cut with %, so a negative turn stays negative, while Unity
			// reports eulerAngles between 0 and 360.
			eulerAngles = new Vector3(turned.x % 360, turned.y % 360, turned.z % 360);
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;

		// Mass 1: the force acts for one frame.
		public void AddForce(Vector3 force) => velocity += force * Time.deltaTime;
	}

	public class Collider : Component
	{
	}

	public class AudioSource : Component
	{
		/// <summary>
		/// Plays no audio; it prints the object's name.
		/// </summary>
		public void Play() => Console.WriteLine("sound: " + gameObject.name);
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		public void Invoke(string methodName, float time) => Engine.Later(time, gameObject, () => Call(methodName));

		internal void Call(string methodName, params object[] args)
		{
			GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
		}
	}

	public static class Engine
	{
		public static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<(double due, GameObject owner, Action call)> calls = new List<(double, GameObject, Action)>();
		static double now;

		internal static void Later(float time, GameObject owner, Action call) => calls.Add((now + time, owner, call));

		// Runs one frame: Start for new scripts, FixedUpdate and Update, the bodies' motion,
		// then the calls that have come due while their object is still in the scene.
		public static void Frame(float seconds)
		{
			Time.deltaTime = seconds;
			List<MonoBehaviour> scripts = objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
			foreach (MonoBehaviour script in scripts.Where(s => !s.started))
			{
				script.started = true;
				script.Call("Start");
			}
			scripts.ForEach(s => s.Call("FixedUpdate"));
			scripts.ForEach(s => s.Call("Update"));
			foreach (GameObject body in objects.Where(o => o.GetComponent<Rigidbody>() != null))
			{
				body.transform.position += body.GetComponent<Rigidbody>().velocity * seconds;
			}
			now += seconds;
			ETCInput.down.Clear();
			// The margin absorbs the rounding of many float frame lengths.
			var due = calls.Where(c => c.due <= now + 1e-4).ToList();
			calls.RemoveAll(c => c.due <= now + 1e-4);
			foreach (var c in due)
			{
				if (objects.Contains(c.owner))
				{
					c.call();
				}
			}
			// A player sees each label as it stands at the end of the frame.
			foreach (UI.Text label in objects.SelectMany(o => o.components.OfType<UI.Text>()))
			{
				label.Draw();
			}
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text;
		string drawn;

		internal void Draw()
		{
			if (text != drawn)
			{
				Console.WriteLine(gameObject.name + ": " + text);
				drawn = text;
			}
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(string sceneName)
		{
			// Empties the scene at once and builds nothing, unlike Unity, which puts the named
			// scene's objects in its place.
			Engine.objects.Clear();
			Console.WriteLine("scene loaded: " + sceneName);
		}
	}
}
