/*
 * Drags the rating list by adding vertical input to Menu.rating_scroll: 7 times the Mouse Y axis
 * while the button is held, or a single moving finger's delta y.
 */
using UnityEngine;

public class RatingScroll : MonoBehaviour {

	private float deltaY;
	private float speedFactor = 10f;
	public Menu menu;

	private void Update() {
		if(!Menu.isTouch)
		{
			if (Input.GetMouseButton(0))
		    {
				deltaY = 7f * Input.GetAxis ("Mouse Y");
				Menu.rating_scroll += (int)deltaY;
			}
		} else {
			processTouchInput();
		}
	}

	private void processTouchInput() {
		if (Input.touchCount != 1) {
			return;
		}

		Touch touch = Input.GetTouch (0);
		
		if (touch.phase != TouchPhase.Moved) {
			return;
		}
		
		// The int cast truncates toward zero: a 12 px delta at 0.02 s gives 2.4 and adds 2, and
		// tiny moves add nothing.
		deltaY = touch.deltaPosition.y * speedFactor * Time.deltaTime;	

		Menu.rating_scroll += (int)deltaY;
	}
}
