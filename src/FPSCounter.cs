using UnityEngine;
using System.Collections;


/// <summary>
/// Needs a GUIText on the same object, since every readout is written to its text.
/// </summary>
[RequireComponent(typeof(GUIText))]
public class FPSCounter : MonoBehaviour
{

    public float frequency = 0.5f;  // The update frequency of the fps  
	public int FramesPerSec { get;  protected set; } 

	void Start(){
	    gameObject.guiText.text = string.Empty;
	    StartCoroutine(FPS());
	}

	IEnumerator FPS()
	{
	    for(;;){
	        // Capture frame-per-second
	        int lastFrameCount = Time.frameCount;
	        float lastTime = Time.realtimeSinceStartup;
	        // Real time brackets the wait, so a changed time scale does not skew the rate.
	        yield return new WaitForSeconds(frequency);
	        float timeSpan = Time.realtimeSinceStartup - lastTime;
	        int frameCount = Time.frameCount - lastFrameCount;
	          
	        // Display it
	        FramesPerSec = Mathf.RoundToInt(frameCount / timeSpan);
	        gameObject.guiText.text = FramesPerSec.ToString() + string.Empty;
	    }
	}

}
