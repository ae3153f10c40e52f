/*
 * Spins this object around z at Speed degrees per second.
 */
using UnityEngine;

public class Rotating : MonoBehaviour {
	public float Speed;
	void Start () {
		
	}
	
	void Update () {
        transform.Rotate(0, 0, Speed  * Time.deltaTime);	
	}
}
