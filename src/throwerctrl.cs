/*
 * When something tagged male, female or gravityBall hits it, zeroes that body's velocity and
 * pushes it along this object's up direction.
 */
using UnityEngine;

public class throwerctrl : MonoBehaviour
{
	[Range (100.0f, 10000.0f)]
	public float AmountOfForce;
	void Start ()
	{
	}
	void OnCollisionEnter2D (Collision2D other)
	{
		if (other.gameObject.tag == "male" || other.gameObject.tag == "female" || other.gameObject.tag == "gravityBall") {
			// Zeroing velocity first makes the push independent of incoming speed.
			other.gameObject.GetComponent<Rigidbody2D> ().velocity = Vector2.zero;
			other.gameObject.GetComponent<Rigidbody2D> ().AddForce (transform.up * AmountOfForce);
		}
	}
}
