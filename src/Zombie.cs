/*
 * Moves zombies and zombie dogs along the ground. At normal time scale it raycasts 60 units down
 * onto layer 10 each frame, snaps to the hit point plus height, steps forward by speed and turns
 * to follow the smoothed surface normal. Awake picks the walk animation speed from the name and
 * direction. OnBecameVisible enables the component and collider and, for dogs, starts JumpDog.
 */
using UnityEngine;
using System.Collections;

public class Zombie : MonoBehaviour 
{
	public float speed = 0.3f;
	public float height = 0.05f;
	
	public Transform ztr;
	public Vector3 vect2 = new Vector3(0, 0, -1);
	private LayerMask raycastLayers = 1 << 10;
    private RaycastHit rayInf1;
	private Vector3 intNormal;
	public int isForward = 1;
	
	private bool isDog;
	private bool isDead;
	private bool isJump;
	
	private float timer;
    
	void OnBecameVisible()
	{
        ztr.animation.Play();
		this.enabled = true;	
		ztr.collider.enabled = true;
		if(isDog)
			this.StartCoroutine("JumpDog");
	}
	
	void Awake()
	{
		if(!name.Contains("dog"))
		{
			ztr.animation["Take 001"].speed = 0.6f;
			
			if(isForward == -1)
			{
				this.enabled = true;
				ztr.animation["Take 001"].speed = 2.3f;
				// isForward -1 marks a reversed walker, with faster animation and five times the
				// speed: 0.3 becomes 1.5.
				speed *= 5f;
			}
		}
		else
		{
			isDog = true;
		}
	}
	
	void Update()
	{
		if(Time.timeScale == 1)
		{
			if(Physics.Raycast(ztr.position, -ztr.up, out rayInf1, 60f, raycastLayers))
			{
				// Lerping by deltaTime eases the stored normal toward the new one instead of
				// snapping, so slope changes turn the model gradually.
				intNormal = Vector3.Lerp(intNormal,-rayInf1.normal,Time.deltaTime);
				ztr.position = rayInf1.point + ztr.up * height;
				ztr.Translate(0,0,speed * Time.deltaTime);
				ztr.up = -intNormal;
				ztr.forward = Vector3.Cross(-ztr.forward*isForward, intNormal);
			}
			else
			{
				if(isForward == -1)
				{
					ztr.Translate(0, -5 * speed * Time.deltaTime, speed * Time.deltaTime);
				}
				
			}
		}
	}

    public void DeathDog()
    {
		isDead = true;
		ztr.collider.enabled = false;
		speed = 0;
        ztr.animation.CrossFade("death_01");
		Invoke("DestoyDog", 4);
    }
	
	private void DestoyDog()
	{
		Destroy(ztr.gameObject);
	}
	
	IEnumerator JumpDog()
	{
		yield return new WaitForSeconds(Random.Range(0.7f,1.2f));
		// Values 501 to 999 pick jump (499 of 1000); the rest pick attack_02.
		if(Random.Range(0,1000) > 500)
			ztr.animation.CrossFade("jump");
		else
			ztr.animation.CrossFade("attack_02");
		yield return new WaitForSeconds(0.7f);
		if(!isDead)
			ztr.animation.CrossFade("walk");
	}
}
