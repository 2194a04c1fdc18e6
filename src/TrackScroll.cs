/*
 * Scrolls the track sideways by dragging, adding a per-frame deltaX from the mouse or one finger
 * to its local x and clamping x to -10..0, or to -11.5..0 on screens narrower than 800 pixels.
 */
using UnityEngine;

public class TrackScroll : MonoBehaviour 
{
	public float deltaX;
	private float speedFactor = 2f;

	private Transform trans;
	
	void Start() {
		trans = transform;
		print ("start");
	}
	
	
	void Update () {		
		
		if( !Menu.isTouch )
		{
			if (Input.GetMouseButton(0))
		    {
				deltaX = Input.GetAxis ("Mouse X") * 0.3f;
		    } else {
				deltaX = 0;
		    }
		} else 
        {
			// for touchscreen input
			processTouchInput();
		}
        
        // Example: x at -9.8 with deltaX -0.5 gives -10.3, which is clamped to -10.
        float newXPos = Mathf.Clamp(trans.localPosition.x + deltaX, -10f, 0f);
        if (Screen.width < 800) {newXPos = Mathf.Clamp(trans.localPosition.x + deltaX, -11.5f, 0f);}
        trans.localPosition = new Vector3(newXPos, trans.localPosition.y, trans.localPosition.z);
	}
	
	
	private void processTouchInput() 
	{
		if (Input.touchCount != 1) 
		{
			deltaX = 0;
			return;
		}
		
		Touch touch = Input.GetTouch (0);
		
		// A touch that is not moving returns without resetting deltaX, so the previous frame's
		// step is applied again.
		if (touch.phase != TouchPhase.Moved) 
		{
			return;
		}
		
		deltaX = touch.deltaPosition.x * speedFactor * Time.deltaTime;	
	}
}
