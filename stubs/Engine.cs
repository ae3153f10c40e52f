// Stand-in for the Unity engine's frame loop: Start, Update, coroutines, deferred Destroy, scene
// loads, and the physics contacts that a test or the example hands in.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using GoogleMobileAds.Api;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject> ();
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour> ();
		internal static List<Coroutine> coroutines = new List<Coroutine> ();
		internal static List<Object> destroying = new List<Object> ();
		static int frame;

		public static void Step (float deltaTime)
		{
			frame++;
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			foreach (MonoBehaviour behaviour in behaviours.ToList ())
				if (!behaviour.started && Running (behaviour)) {
					behaviour.started = true;
					Send (behaviour, "Start");
				}
			foreach (MonoBehaviour behaviour in behaviours.ToList ())
				if (behaviour.started && Running (behaviour))
					Send (behaviour, "Update");
			foreach (Coroutine coroutine in coroutines.ToList ()) {
				if (coroutine.owner.destroyed || !coroutine.owner.gameObject.activeInHierarchy)
					coroutines.Remove (coroutine);
				else if (coroutines.Contains (coroutine) && frame > coroutine.frame && Time.time >= coroutine.wake && !Resume (coroutine))
					coroutines.Remove (coroutine);
			}
			while (destroying.Count > 0) {
				List<Object> targets = destroying.ToList ();
				destroying.Clear ();
				targets.ForEach (Remove);
			}
			AsyncOperation operation = SceneManager.loading;
			if (operation != null) {
				SceneManager.loading = null;
				objects.Where (o => o.transform.parent == null && !o.keep).ToList ().ForEach (Remove);
				SceneManager.Activate (operation);
			}
		}

		/// <summary>
		/// The physics contact: OnCollisionEnter2D on both objects, while both still have a collider.
		/// </summary>
		public static void Collide (GameObject a, GameObject b, Vector2 point)
		{
			// Only the presence of colliders is checked here. Unity sends OnCollisionEnter2D only
			// when a Rigidbody2D takes part and ignores disabled colliders; this stub needs no
			// body and counts a disabled collider.
			if (a.GetComponent<Collider2D> () == null || b.GetComponent<Collider2D> () == null)
				return;
			Tell (a, "OnCollisionEnter2D", new Collision2D { gameObject = b, contacts = new [] { new ContactPoint2D { point = point } } });
			Tell (b, "OnCollisionEnter2D", new Collision2D { gameObject = a, contacts = new [] { new ContactPoint2D { point = point } } });
		}

		public static void Trigger (GameObject a, GameObject b)
		{
			Collider2D colliderA = a.GetComponent<Collider2D> (), colliderB = b.GetComponent<Collider2D> ();
			// No collider is marked as a trigger in this stub. Unity sends OnTriggerEnter2D only
			// when one of the two colliders is a trigger and a Rigidbody2D takes part.
			if (colliderA == null || colliderB == null)
				return;
			Tell (a, "OnTriggerEnter2D", colliderB);
			Tell (b, "OnTriggerEnter2D", colliderA);
		}

		/// <summary>
		/// Destroys every object, without callbacks, so that a test starts from an empty world.
		/// </summary>
		public static void Reset ()
		{
			foreach (GameObject each in objects) {
				each.destroyed = true;
				each.components.ForEach (c => c.destroyed = true);
			}
			objects.Clear ();
			behaviours.Clear ();
			coroutines.Clear ();
			destroying.Clear ();
			SceneManager.loading = null;
			Time.time = 0;
			RewardBasedVideoAd.Instance = new RewardBasedVideoAd ();
		}

		internal static Coroutine StartCoroutine (MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine coroutine = new Coroutine { owner = owner, routine = routine };
			if (Resume (coroutine))
				coroutines.Add (coroutine);
			return coroutine;
		}

		static bool Resume (Coroutine coroutine)
		{
			if (!coroutine.routine.MoveNext ())
				return false;
			coroutine.frame = frame;
			WaitForSeconds wait = coroutine.routine.Current as WaitForSeconds;
			coroutine.wake = wait == null ? 0 : Time.time + wait.seconds;
			return true;
		}

		static bool Running (MonoBehaviour behaviour)
		{
			return behaviour.enabled && !behaviour.destroyed && behaviour.gameObject.activeInHierarchy;
		}

		internal static void Send (Component target, string method, params object[] args)
		{
			MethodInfo info = target.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (info != null)
				info.Invoke (target, BindingFlags.DoNotWrapExceptions, null, args, null);
		}

		static void Tell (GameObject target, string method, object arg)
		{
			foreach (MonoBehaviour behaviour in target.components.OfType<MonoBehaviour> ().ToList ())
				Send (behaviour, method, arg);
		}

		static IEnumerable<GameObject> Tree (GameObject root)
		{
			return new [] { root }.Concat (root.transform.children.SelectMany (child => Tree (child.gameObject)));
		}

		/// <summary>
		/// OnDisable on each enabled behaviour that the object's deactivation turns off.
		/// </summary>
		internal static void Disable (GameObject root)
		{
			foreach (GameObject each in Tree (root).Where (o => o.activeInHierarchy).ToList ())
				foreach (Behaviour behaviour in each.components.OfType<Behaviour> ().Where (b => b.enabled).ToList ())
					Send (behaviour, "OnDisable");
		}

		static void Remove (Object target)
		{
			if (target.destroyed)
				return;
			if (target is Component component) {
				if (component is Behaviour behaviour && behaviour.enabled && component.gameObject.activeInHierarchy)
					Send (behaviour, "OnDisable");
				Send (component, "OnDestroy");
				component.gameObject.components.Remove (component);
				behaviours.Remove (component as MonoBehaviour);
				component.destroyed = true;
				return;
			}
			GameObject root = (GameObject) target;
			if (root.activeInHierarchy)
				Disable (root);
			foreach (GameObject each in Tree (root).ToList ()) {
				each.components.OfType<MonoBehaviour> ().ToList ().ForEach (b => Send (b, "OnDestroy"));
				each.destroyed = true;
				each.components.ForEach (c => c.destroyed = true);
				objects.Remove (each);
			}
			behaviours.RemoveAll (b => b.destroyed);
		}
	}
}
