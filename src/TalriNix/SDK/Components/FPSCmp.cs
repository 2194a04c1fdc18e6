/*
 * Counts frames on every Update and, once more than updateInterval seconds of real time have
 * passed, turns the count into frames per second and milliseconds per frame. The result goes to a
 * hidden GUIText label that initGuiLabel creates when needed, then changeColors tints it.
 * Disabling the component destroys that label.
 */
using UnityEngine; 

namespace TalriNix.SDK.Components
{ 
	[ExecuteInEditMode]
	public class FPSCmp : MonoBehaviour { 
	
		private GameObject fpsLabel; 
		private GUIText gui = new GUIText();
	 
		private double lastInterval ;
		private float timeNow ;
		private float fps ;
		private float ms ;
		private int frames ;
 
 		private float updateInterval = 1;


	    void Start() {
		     lastInterval = Time.realtimeSinceStartup;
			 frames = 0 ;
	    }
	 
		void OnDisable() {
			if(gui)
				DestroyImmediate(gui.gameObject);
		}
		  
		void Update() {
	        drawIndicatorFPS();		    
		}
	 
			
		public void drawIndicatorFPS () {    
		 	
			++frames;
			timeNow = Time.realtimeSinceStartup;

			if( timeNow > lastInterval + updateInterval ) {
 				initGuiLabel();
				// Must run before the counters reset below, since it reads frames and
				// lastInterval; for example 60 frames over 1.02 seconds gives about 58.8 fps and
				// 17.0 ms.
				calculate ();				
			  	
				setFormatLabel("f1");
			  	frames = 0;
	            lastInterval = timeNow;
				
		   		changeColors();
								
	        }
		
	   }
	 
		void changeColors () {
	           
			try {			
				// Below 10 fps is red, below 30 yellow, otherwise green; any exception here, such
				// as from a missing font, is ignored.
				if( fps < 10 ) {
					gui.font.material.color = Color.red;
				} else if (fps < 30 ) {
					gui.font.material.color = Color.yellow;
				} else {
					gui.font.material.color = Color.green;
				}
		 	} catch (System.Exception) {
				
			}
		}
	 	
		private void initGuiLabel () { 
			if(!gui) {
		       fpsLabel = new GameObject ("indicatorFPS", typeof(GUIText));
		       fpsLabel.hideFlags = HideFlags.HideAndDontSave;
		       fpsLabel.transform.position = new Vector3(0.02f, 0.05F,0);
		       gui = fpsLabel.guiText;
		       gui.fontSize = 35;
		       gui.pixelOffset = new Vector2(5,55); 
	        }
		}
	  
	    private void calculate(){
	        fps = (float)(frames/( timeNow - lastInterval));
	        // Max keeps ms finite when no frames were counted.
	        ms = 1000f/Mathf.Max(fps,0.00001f);
		}
	 
		private void setFormatLabel () {
			gui.text = ms.ToString("f1") + " ms\n" +  fps.ToString("f1")+ " fps";
		}
	 
		private void setFormatLabel (string format) {
			gui.text = ms.ToString(format) + " ms\n" +  fps.ToString(format)+ " fps";
		}
	 
	}
}
