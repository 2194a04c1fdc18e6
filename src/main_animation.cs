using UnityEngine;

public class main_animation : MonoBehaviour {

    private Color NewColor = new Color32(255, 255, 255, 255);
    private Renderer rend;
	// Use this for initialization
	void Start () 
    {
        rend = renderer;
	}

    public float time_delitel;
	// Update is called once per frame
	void Update () 
    {
        // Alpha follows a sine wave, so it goes negative for half of each cycle. The period is
        // 2π·time_delitel, which gives about 12.6 s for 2. time_delitel must be non-zero.
        NewColor.a = Mathf.Sin(Time.time / time_delitel);
        rend.material.color = NewColor;
	}
}
