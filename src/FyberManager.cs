using UnityEngine;

public class FyberManager : MonoBehaviour {

	public FyberManager () {
	
	}
	
	/// <summary>
	/// Empty; the component does nothing yet.
	/// </summary>
	void Start () {
	
	}

    // Update is called once per frame
    void Update () {
	
	}

	
	
}
