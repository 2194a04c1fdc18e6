using UnityEngine;

public class water : MonoBehaviour {

	private Renderer _renderer;
	// Use this for initialization
	void Start () {
		_renderer = renderer;
	}
	
	// Update is called once per frame
	void Update () {
        // Offset wraps from 0 to 1 every 13 s.
        _renderer.material.mainTextureOffset = new Vector2(0, Mathf.Repeat(Time.time / 13, 1));
	}
}
