/*
 * Ages short-lived effects each LateUpdate. Layer 18 objects fade their yellow color to
 * transparent over timeToDestruct. Layer 21 objects follow the Player-tagged car's x at z 0 and,
 * after 7 seconds, rise by up to 15 units over 2 seconds (at 8 s, 7.5 above the start height).
 * Once timeToDestruct passes, an object with a particle emitter only stops emitting; any other is
 * destroyed.
 */
using UnityEngine;

public class objDestructor : MonoBehaviour 
{	
	public float timeToDestruct = 0.1F;
	private float curTime;
	private Transform trans;
	private Transform car_trans;
	private Color FadeColor = Color.yellow;
	
	public GameObject car;
	private float start_height;
	
	// Use this for initialization
	void Start () 
	{
		trans = this.transform;
		if(particleEmitter)
		{
			particleEmitter.Emit(10);
		}
		if(gameObject.layer == 21)
		{
			car = GameObject.FindWithTag("Player");
			car_trans = car.transform;
			start_height = trans.position.y;
		}
	}
	
	// Update is called once per frame
	void LateUpdate () 
	{
		if(gameObject.layer == 18)
		{
			FadeColor.a -= Time.deltaTime / timeToDestruct;
			renderer.material.color = FadeColor;
		}
		else
		if(gameObject.layer == 21)
		{
			float y_dist = 0f;
			if(curTime > 7.0f)
			{
				y_dist = Mathf.Lerp(0, 15.0f, (curTime - 7.0f) / 2);
			}
			trans.position = new Vector3(
				car_trans.position.x,
				start_height + y_dist, 
				0);
		}
			
		curTime += Time.deltaTime;
		if(curTime > timeToDestruct)
		{
			if(particleEmitter)
					particleEmitter.emit = false;
				else
					Destroy (this.gameObject);
		}
	}
}
