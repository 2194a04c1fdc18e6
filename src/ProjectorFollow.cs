/*
 * Keeps this projector 2 units above the Player-tagged car's x and y, at z 0, in LateUpdate; in
 * scene build index 2 the car's tag is cleared once the car is found.
 */
using UnityEngine;

public class ProjectorFollow : MonoBehaviour {

	public GameObject car;	// player
	public Transform trans_car;
	private Transform trans_projector;

	private void Start() {
		car = GameObject.FindWithTag("Player");
		trans_car = car.transform;
		trans_projector = transform;
		if (Application.loadedLevel == 2) {
			car.tag = "";
		}
	}

	private void LateUpdate() {
		if (trans_car != null) {
			trans_projector.position = new Vector3(trans_car.position.x, trans_car.position.y + 2, 0f);
		}
	}
}
