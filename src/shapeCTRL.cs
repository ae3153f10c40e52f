/*
 * Has empty Start and Update hooks, so it adds no behaviour.
 */
using UnityEngine;

public class shapeCTRL : MonoBehaviour {

	
	void Start () {
		
	}
	
	
	void Update () {
		
	}
}
