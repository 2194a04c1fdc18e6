/*
 * Makes physics objects kill zombies they hit at speed. The rigidbody sleeps from Awake and is
 * woken on becoming visible only for moving barrels. A trigger hit faster than 3 units per second
 * on a layer 13 object scores 20 points on the player's JCar, spawns blood and either an explosion
 * or a zombie roar, adds body parts matched by name, and destroys both objects.
 */
using UnityEngine;

public class barrel : MonoBehaviour 
{
	
	private Rigidbody rig;
	
	private JCar jcar;
	
	public bool isMoveBarrel;
	public bool isBarrel = true;
	
	void Awake()
	{
		rig = rigidbody;
		rig.Sleep();
	}
	void OnBecameVisible()
	{
		enabled = true;	
		collider.enabled = true;
		if(isMoveBarrel)
		{
			rig.WakeUp();
		}
	}
	
	void OnTriggerEnter(Collider other)
	{
        
		// Contacts at 3 units per second or slower do nothing.
		if(rig.velocity.magnitude > 3)
		{
			string oname = other.gameObject.name;
			Transform ozTr = other.gameObject.transform;
			
			int olayer = other.gameObject.layer;
			if(olayer == 13)
			{
                jcar = Menu.instance_car.GetComponent<JCar>();
				jcar.DisplayHints(0, JCar.menu.DoTranslate("KILLED")+ " " + 20 + " " + JCar.menu.DoTranslate("POINTS"));
				jcar.scores += 20;
				jcar.ZombieKill();
				Instantiate(JCar.menu.prefab_blood, new Vector3(ozTr.position.x, ozTr.position.y + 0.5f, -0.63f), Quaternion.identity);
                
				if(isBarrel)
				{
					Instantiate(JCar.menu.prefabs_expl, new Vector3(ozTr.position.x, ozTr.position.y, -0.63f), Quaternion.identity);
					Menu.PlaySound(SoundScript.Expl);
				}
				else
				{
					
					// Four equal bins over 0 to 999 pick the roar: 620 falls in 500 to 749 and
					// plays ZombieRoar[2].
					int rnd_zombie_snd = Random.Range(0,1000);
					if(rnd_zombie_snd < 250)
					{
						Menu.PlaySound(SoundScript.ZombieRoar[0]);
					}
					else
					if(rnd_zombie_snd < 500)
					{
						Menu.PlaySound(SoundScript.ZombieRoar[1]);
					}
					else
					if(rnd_zombie_snd < 750)
					{
						Menu.PlaySound(SoundScript.ZombieRoar[2]);
					}
					else
					{
						Menu.PlaySound(SoundScript.ZombieRoar[3]);
					}
				}
				// Zombies with other names still die but leave no parts.
				if(oname == "zombie1_low_b")
				{
					Instantiate(JCar.menu.prefabs_zombie_parts1, ozTr.position, Quaternion.Euler(ozTr.rotation.eulerAngles.x, -90, ozTr.rotation.eulerAngles.z));
				}
				else
				if(oname == "zombie2_low_b")
				{
					Instantiate(JCar.menu.prefabs_zombie_parts2, ozTr.position, Quaternion.Euler(ozTr.rotation.eulerAngles.x, -90, ozTr.rotation.eulerAngles.z));
				}
				else
				if(oname == "zombie3")
				{
					Instantiate(JCar.menu.prefabs_zombie_parts3, ozTr.position, Quaternion.Euler(ozTr.rotation.eulerAngles.x, -90, ozTr.rotation.eulerAngles.z));
				}
				
				Destroy(other.gameObject);
				Destroy(gameObject);
			}
		}
	}

}
