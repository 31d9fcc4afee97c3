/*
 * Spins the object 3 degrees per frame about its local z axis, so the speed depends on frame rate.
 */
using UnityEngine;

public class TyreMove : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
		transform.Rotate(-Vector3.forward * 3f);
	}
}
