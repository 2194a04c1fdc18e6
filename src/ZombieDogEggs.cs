/*
 * While unpaused and alive, moves its transform forward 10 units per second; it enables the
 * component 4 seconds after becoming visible. DeathDog stops the motion, disables the collider and
 * plays the death animation.
 */
using UnityEngine;

public class ZombieDogEggs : MonoBehaviour 
{
	public Transform ztr;
	private bool is_dead;
	void OnBecameVisible()
	{
		Invoke("WakeUpDog", 4);
	}
	
	void Awake()
	{
		
	}
	
	void Update()
	{
		if(Time.timeScale == 1 && !is_dead)
		{
			ztr.Translate(0,0,10*Time.deltaTime);
		}
	}
	private void WakeUpDog()
	{
		this.enabled = true;
	}
	
	public void DeathDog()
    {
		is_dead = true;
		ztr.collider.enabled = false;
        ztr.animation.CrossFade("death_01");
    }
}
