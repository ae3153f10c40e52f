// Stand-in for the Unity engine (UnityEngine): only the members that the game's scripts, the
// example and the tests call. No physics simulation and no rendering; Engine runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		/// <summary>
		/// Takes effect at the end of the frame.
		/// </summary>
		public static void Destroy (Object obj)
		{
			Engine.destroying.Add (obj);
		}

		public static void DontDestroyOnLoad (GameObject target)
		{
			target.keep = true;
		}

		/// <summary>
		/// The copy has only the name with (Clone) added, the tag and the position; unlike Unity,
		/// no components or children of the original are copied.
		/// </summary>
		public static GameObject Instantiate (GameObject original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = new GameObject (original.name + "(Clone)");
			copy.tag = original.tag;
			copy.transform.position = position;
			return copy;
		}

		/// <summary>
		/// A destroyed object equals null, as in the engine.
		/// </summary>
		public static bool operator == (Object a, Object b)
		{
			if (ReferenceEquals (a, null) || a.destroyed)
				return ReferenceEquals (b, null) || b.destroyed;
			return ReferenceEquals (a, b);
		}

		public static bool operator != (Object a, Object b)
		{
			return !(a == b);
		}

		/// <summary>
		/// Equals stays reference equality here, so a destroyed object is not Equals null, unlike
		/// Unity, where Equals compares as == does.
		/// </summary>
		public override bool Equals (object other)
		{
			return base.Equals (other);
		}

		public override int GetHashCode ()
		{
			return base.GetHashCode ();
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		public bool activeSelf = true;
		internal bool keep;
		internal List<Component> components = new List<Component> ();

		public GameObject (string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			Engine.objects.Add (this);
		}

		/// <summary>
		/// A child is active only while its parents are.
		/// </summary>
		public bool activeInHierarchy {
			get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value)
		{
			if (!value && activeInHierarchy)
				Engine.Disable (this);
			activeSelf = value;
		}

		/// <summary>
		/// No Awake or OnEnable is sent when a component is added, unlike Unity, which calls both
		/// at once on an active object; Start still comes from Engine.Step.
		/// </summary>
		public T AddComponent<T> () where T : Component, new ()
		{
			T component = new T { gameObject = this };
			components.Add (component);
			if (component is MonoBehaviour behaviour)
				Engine.behaviours.Add (behaviour);
			return component;
		}

		public T GetComponent<T> () where T : Component
		{
			return components.OfType<T> ().FirstOrDefault ();
		}

		public static GameObject Find (string name)
		{
			return Engine.objects.FirstOrDefault (o => o.name == name && o.activeInHierarchy);
		}

		public static GameObject[] FindGameObjectsWithTag (string tag)
		{
			return Engine.objects.Where (o => o.tag == tag && o.activeInHierarchy).ToArray ();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform {
			get { return gameObject.transform; }
		}

		public T GetComponent<T> () where T : Component
		{
			return gameObject.GetComponent<T> ();
		}
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;

		public bool enabled {
			get { return isEnabled; }
			// Turning a behaviour back on sends no OnEnable here, unlike Unity.
			set {
				if (isEnabled && !value && gameObject.activeInHierarchy)
					Engine.Send (this, "OnDisable");
				isEnabled = value;
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public Coroutine StartCoroutine (IEnumerator routine)
		{
			return Engine.StartCoroutine (this, routine);
		}

		public void StopCoroutine (Coroutine routine)
		{
			Engine.coroutines.Remove (routine);
		}

		public void Invoke (string methodName, float time)
		{
			StartCoroutine (InvokeLater (methodName, time));
		}

		IEnumerator InvokeLater (string methodName, float time)
		{
			yield return new WaitForSeconds (time);
			Engine.Send (this, methodName);
		}
	}

	public class Transform : Component
	{
		public Vector3 localPosition, eulerAngles;
		public Vector3 localScale = new Vector3 (1, 1, 1);
		public Transform parent;
		internal List<Transform> children = new List<Transform> ();

		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public Vector3 up {
			get {
				double angle = eulerAngles.z * Math.PI / 180;
				return new Vector3 ((float) -Math.Sin (angle), (float) Math.Cos (angle), 0);
			}
		}

		public void Rotate (float x, float y, float z)
		{
			eulerAngles = eulerAngles + new Vector3 (x, y, z);
		}

		/// <summary>
		/// The transform is not removed from its old parent's children, and its local position is
		/// kept, so its world position moves. Unity by default detaches it from the old parent and
		/// keeps the world position.
		/// </summary>
		public void SetParent (Transform newParent)
		{
			parent = newParent;
			newParent.children.Add (this);
		}

		public Transform GetChild (int index)
		{
			return children [index];
		}
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2 (float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero {
			get { return new Vector2 (0, 0); }
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero {
			get { return new Vector3 (0, 0, 0); }
		}

		public static Vector3 operator + (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator * (Vector3 a, float d)
		{
			return new Vector3 (a.x * d, a.y * d, a.z * d);
		}

		public static implicit operator Vector3 (Vector2 v)
		{
			return new Vector3 (v.x, v.y, 0);
		}

		public static implicit operator Vector2 (Vector3 v)
		{
			return new Vector2 (v.x, v.y);
		}
	}

	public struct Quaternion
	{
		public static Quaternion identity {
			get { return new Quaternion (); }
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color (float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public static class Mathf
	{
		public static float PingPong (float t, float length)
		{
			return length - Math.Abs (t % (length * 2) - length);
		}

		public static float Clamp01 (float value)
		{
			return Math.Clamp (value, 0f, 1f);
		}
	}

	public static class Time
	{
		public static float time, deltaTime;
	}

	/// <summary>
	/// Kept in a plain text file beside the program, one key=value a line, so progress survives a
	/// restart.
	/// </summary>
	public static class PlayerPrefs
	{
		static readonly string file = Path.Combine (AppContext.BaseDirectory, "PlayerPrefs.txt");
		static Dictionary<string, int> values;

		static Dictionary<string, int> Values {
			get {
				if (values == null) {
					values = new Dictionary<string, int> ();
					if (File.Exists (file))
						foreach (string line in File.ReadAllLines (file))
							values [line.Split ('=') [0]] = int.Parse (line.Split ('=') [1]);
				}
				return values;
			}
		}

		public static int GetInt (string key, int defaultValue = 0)
		{
			return Values.TryGetValue (key, out int value) ? value : defaultValue;
		}

		public static void SetInt (string key, int value)
		{
			Values [key] = value;
			Save ();
		}

		public static void DeleteAll ()
		{
			Values.Clear ();
			Save ();
		}

		static void Save ()
		{
			File.WriteAllLines (file, Values.Select (pair => pair.Key + "=" + pair.Value));
		}
	}

	public class SerializeField : Attribute
	{
	}

	public class HideInInspector : Attribute
	{
	}

	public class Range : Attribute
	{
		public Range (float min, float max)
		{
		}
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public bool isKinematic;
		public RigidbodyConstraints2D constraints;

		/// <summary>
		/// One fixed step of 0.02 s on a mass of 1.
		/// </summary>
		public void AddForce (Vector2 force)
		{
			// Unity ignores forces on a kinematic body, but here the velocity changes even when
			// isKinematic is set.
			velocity = new Vector2 (velocity.x + force.x * 0.02f, velocity.y + force.y * 0.02f);
		}
	}

	public enum RigidbodyConstraints2D
	{
		None,
		FreezeAll
	}

	public struct ContactPoint2D
	{
		public Vector2 point;
	}

	public class Collision2D
	{
		public GameObject gameObject;
		public ContactPoint2D[] contacts;
	}

	public class Collider2D : Behaviour
	{
	}

	public class CircleCollider2D : Collider2D
	{
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool> ();

		public void SetBool (string name, bool value)
		{
			bools [name] = value;
		}

		public bool GetBool (string name)
		{
			return bools.TryGetValue (name, out bool value) && value;
		}
	}

	public class Sprite : Object
	{
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
	}

	public class Camera : Behaviour
	{
		public static Camera main {
			get { return GameObject.FindGameObjectsWithTag ("MainCamera").Select (o => o.GetComponent<Camera> ()).FirstOrDefault (); }
		}
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying;

		public void Play ()
		{
			isPlaying = true;
		}

		public void Stop ()
		{
			isPlaying = false;
		}

		public void PlayOneShot (AudioClip clip)
		{
			Console.WriteLine ("[sound] " + clip.name);
		}
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal int frame;
		internal float wake;
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class AsyncOperation
	{
		public float progress;
		public bool isDone;
		internal int sceneBuildIndex;
	}
}
