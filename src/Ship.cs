/*
 * Accelerates the object along its local negative z: speed is elapsed seconds divided by 2, capped
 * at 1.5 from 3 seconds on.
 */
using UnityEngine;

public class Ship : MonoBehaviour {
	private float speed;
	Transform tr;

	private float curTime;

	void Start () {	
		tr = transform;
	}

	void LateUpdate () {
		curTime += Time.deltaTime;
		speed = curTime/2.0f;

		speed = Mathf.Clamp (speed, 0f, 1.5f);

		tr.Translate (0f, 0f, -speed * Time.deltaTime);
	}
}
