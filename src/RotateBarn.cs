/*
 * Spins the object about its local z axis at speed degrees per second.
 */
using UnityEngine;

public class RotateBarn : MonoBehaviour {
	public float speed = -13;
	
	void Start() {
	
	}
	
	void Update() {
		transform.Rotate(Vector3.forward * speed * Time.deltaTime);
	}
}
