/*
 * Moves this object up and down from mouse drags or a single touch, clamping its local y every
 * frame.
 */
using UnityEngine;

public class AboutScroll : MonoBehaviour
{
	
	private float speedFactor = 2f;
	
	private Transform  trans;
	public float deltaY;
	
	void  Start(){
		trans = transform;
	}
	
	void  Update(){
		if(!Menu.isTouch){
			if(Input.GetMouseButton(0)){
				// Mouse movement is scaled by a fixed 0.6, without frame time.
				deltaY = Input.GetAxis("Mouse Y") * 0.6f;
			}else{
				deltaY = 0;
			}
		}else{
			processTouchInput();
		}
		float _y = Mathf.Clamp(trans.localPosition.y + deltaY, 0, 13);
		// Screens narrower than 800 pixels replace the 0 to 13 range with -11.5 to 0.
		if(Screen.width < 800) {
			_y = Mathf.Clamp(trans.localPosition.y + deltaY, -11.5f, 0);
		}
		trans.localPosition = new Vector3(trans.localPosition.x, _y, trans.localPosition.z);
	}
	
	
	void  processTouchInput() {
		// Zero or several touches stop the panel.
		if(Input.touchCount!=1) {
			deltaY = 0;
			return;	
		}
	
		Touch oneFinger = Input.GetTouch(0);
	
		if(oneFinger.phase == TouchPhase.Moved) {
			deltaY = oneFinger.deltaPosition.y * speedFactor * Time.deltaTime;
		}
	}
}
