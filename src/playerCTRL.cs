/*
 * Reacts to the ball's collisions to end a level. Touching the object named male clears the stage,
 * and touching anything tagged DestropPlayer fails it. Either path freezes both balls, calls
 * StarCtrl.instance, disables the DrawingManager and halts moving platforms. The StageClear flag
 * lets the first ending win over later contacts. A trigger tagged key calls keyFounded, which
 * hides the first child of both balls (the one hasJail shows at start) and lets their bodies move
 * again.
 */
using DG.Tweening;
using UnityEngine;

public class playerCTRL : MonoBehaviour
{
	public Animator anim;
	public GameObject DrawingManager;
	public GameObject HeartSFX;
	public GameObject male;
	public GameObject female;
	public bool hasJail;
	public bool StageClear;
	public bool Sfx_heart_olaied;
	void Start ()
	{
		anim = GetComponent<Animator> ();

		if (hasJail) {
			transform.GetChild (0).gameObject.SetActive (true);
		}
	}
	void Update ()
	{

	}
	void OnCollisionEnter2D (Collision2D other)
	{

		// Once either ending has fired, later collisions are ignored.
		if (!StageClear) {
		
		if (other.gameObject.name == "male") {
				StageClear = true;
				AudioCtrl.instance.PlayWhenBallsMeet ();

			if (!Sfx_heart_olaied) {
				// Spawns the heart effect once, at the first contact point.
				Instantiate (HeartSFX, other.contacts [0].point, Quaternion.identity);
				Sfx_heart_olaied = true;
			}

			// Freezing constraints, going kinematic and zeroing velocity together keep both balls
			// fixed where they met.
			gameObject.GetComponent<Rigidbody2D> ().constraints = RigidbodyConstraints2D.FreezeAll;
			other.gameObject.GetComponent<Rigidbody2D> ().constraints = RigidbodyConstraints2D.FreezeAll;

			gameObject.GetComponent<Rigidbody2D> ().isKinematic = true;
			other.gameObject.GetComponent<Rigidbody2D> ().isKinematic=true;

			gameObject.GetComponent<Rigidbody2D> ().velocity=Vector2.zero;
				other.gameObject.GetComponent<Rigidbody2D> ().velocity = Vector2.zero;
			StarCtrl.instance.StageClear ();

			DrawingManager.GetComponent<DrawingManager> ().enabled = false;

			CheckForMovingPlateform ();
		}
		if (other.gameObject.name == "shape") {
			AudioCtrl.instance.PlayWhenBallTabs ();
		}
		if (other.gameObject.tag == "DestropPlayer") {
				StageClear = true;
				Camera.main.DOShakePosition (0.5f, 0.2f, 20, 90);
				AudioCtrl.instance.PlayWhenBallsTouchesSidesAndDestroyed ();



				male.GetComponent<Rigidbody2D> ().velocity = Vector3.zero;
				female.GetComponent<Rigidbody2D> ().velocity = Vector3.zero;

				male.GetComponent<Rigidbody2D> ().isKinematic = true;
				female.GetComponent<Rigidbody2D> ().isKinematic=true;
				anim.SetBool ("die", true);
				// Removing its CircleCollider2D stops this ball from raising more collision
				// events.
				Destroy (gameObject.GetComponent<CircleCollider2D> ());
	
			male.GetComponent<Rigidbody2D> ().constraints = RigidbodyConstraints2D.FreezeAll;
			female.GetComponent<Rigidbody2D> ().constraints = RigidbodyConstraints2D.FreezeAll;
			gameObject.GetComponent<Rigidbody2D> ().velocity=Vector2.zero;
			StarCtrl.instance.GameFailedPannelCalled ();

			DrawingManager.GetComponent<DrawingManager> ().enabled = false;

			CheckForMovingPlateform ();
			}



		}
	}

	void OnTriggerEnter2D (Collider2D other)
	{
		if (other.gameObject.tag == "key") {
			keyFounded ();
			Destroy (other.gameObject);
		
		}
	}
	public void keyFounded ()
	{
		male.transform.GetChild (0).gameObject.SetActive (false);
		female.transform.GetChild (0).gameObject.SetActive (false);
		male.GetComponent<Rigidbody2D> ().isKinematic = false;
		female.GetComponent<Rigidbody2D> ().isKinematic = false;

	}
	/// <summary>
	/// Stops every shape-tagged object that has a pingpong component, so platforms hold still after
	/// the level ends.
	/// </summary>
	void CheckForMovingPlateform ()
	{

		GameObject[] shapes = GameObject.FindGameObjectsWithTag ("shape");
		foreach (GameObject shape in shapes) {

			if (shape.GetComponent<pingpong> () != null) {

				shape.GetComponent<pingpong> ().Sholdlmove = false;
			}



		}
}
}
