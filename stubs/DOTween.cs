// Stand-in for the DOTween plug-in (DG.Tweening): only the camera shake that playerCTRL calls.
using System;
using UnityEngine;

namespace DG.Tweening
{
	public static class CameraShortcuts
	{
		public static void DOShakePosition (this Camera target, float duration, float strength, int vibrato, float randomness)
		{
			Shake shake = target.gameObject.AddComponent<Shake> ();
			shake.duration = duration;
			shake.strength = strength;
		}
	}

	/// <summary>
	/// For duration seconds, each frame, stands its object at a random offset of at most strength
	/// from where it was; then puts it back.
	/// </summary>
	public class Shake : MonoBehaviour
	{
		internal float duration, strength;
		readonly System.Random random = new System.Random ();
		Vector3 home;
		float end;

		void Start ()
		{
			home = transform.position;
			end = Time.time + duration;
		}

		void Update ()
		{
			if (Time.time >= end) {
				transform.position = home;
				Destroy (this);
				return;
			}
			double angle = random.NextDouble () * 2 * Math.PI, radius = random.NextDouble () * strength;
			transform.position = home + new Vector3 ((float) (Math.Cos (angle) * radius), (float) (Math.Sin (angle) * radius), 0);
		}
	}
}
