/*
 * At start, keeps the bus rigidbody asleep on level 5 or for car id 3 and up. For lower car ids it
 * removes the rigidbody outside free ride, or destroys bus_go in free ride when bus_go is
 * assigned.
 */
using UnityEngine;

public class bus : MonoBehaviour {
    public GameObject bus_go;
	// Use this for initialization
	void Start () 
    {
        if (Menu.current_level_id != 5)
        {
            if (Menu.current_car_id < 3)
            {
                if (!Menu.isFreeRide)
                    Destroy(rigidbody);
                else
                    if (bus_go != null)
                        Destroy(bus_go);
            }
            else
            {
                rigidbody.Sleep();
            }
        }
        else
        {
            rigidbody.Sleep();
        }
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}
}
