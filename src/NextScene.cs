/*
 * Sets the game state to logo, then loads the logo scene after half a second of fixed-step time,
 * with loadRequested preventing repeat loads.
 */
using UnityEngine;

public class NextScene : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Banners.gameState = Banners.state.logo;
	}

	private float period = 0.5f;
	private float temp_period = 0;
	private bool loadRequested = false;

	void FixedUpdate () {
		temp_period += Time.deltaTime;
		if (temp_period > period) {
			Debug.Log ("loadnext");
			if(loadRequested){return;}
			loadRequested = true;
			Application.LoadLevel("logo");
		}
	}
}
