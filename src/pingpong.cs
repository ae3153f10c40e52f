/*
 * Moves the object back and forth from where it started, along x, y or both, by up to
 * DistanceMove. The direction flips when MoveFromRightToLeft or MoveTopToDown is set. Clearing
 * Sholdlmove freezes it in place.
 */
using UnityEngine;

public class pingpong : MonoBehaviour
{
	[HideInInspector]
	public bool Sholdlmove = true;
	public bool Ymov;
	public bool Xmov;
	public bool MoveFromRightToLeft;
	public bool MoveTopToDown;
	public float speed;
	private int ChangposX = 1;
	private int ChangposY = 1;
	public float DistanceMove;
	float currentPosY;
	float currentPosX;
	float StartTime;
	void Start ()
	{
		StartTime = Time.time;
		currentPosY = transform.position.y;
		currentPosX = transform.position.x;
		if (MoveFromRightToLeft) {
			ChangposX = -1 * ChangposX;
		}
		if (MoveTopToDown) {
			ChangposY = -1 * ChangposY;
		}
	}
    void Update()
    {
	    if (Sholdlmove)
	    {
		    if (Ymov)
		    {
			    // Mathf.PingPong bounces between 0 and DistanceMove. With speed 2 and DistanceMove
			    // 3, the offset is 2 at 1 s and 2 again at 2 s, because 4 folds back to 2.
			    transform.position = new Vector3(transform.position.x,
				    currentPosY + ChangposY * Mathf.PingPong((Time.time - StartTime) * speed, DistanceMove),
				    transform.position.z);
		    }

		    if (Xmov)
		    {
			    transform.position = new Vector3(
				    currentPosX + ChangposX * Mathf.PingPong((Time.time - StartTime) * speed, DistanceMove),
				    transform.position.y, transform.position.z);
		    }
	    }
    }
}
