/*
 * Plays the water sound whenever another collider enters this object's trigger.
 */
using UnityEngine;

public class FinishTrigger : MonoBehaviour {
	public FinishTrigger() {
	}	

	// Use this for initialization
	void Start () {
	
	}
	
	
	void OnTriggerEnter(Collider other) {
       Menu.PlaySound(SoundScript.Water);
    }
}
