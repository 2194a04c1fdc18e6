using UnityEngine;

public class jump : MonoBehaviour {

    public Rigidbody part_1;
    public Rigidbody part_2;

	// Use this for initialization
	void Start () 
    {
        // Both parts start asleep, so they stay still until something wakes them.
        part_1.Sleep();
        part_2.Sleep();
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}
}
