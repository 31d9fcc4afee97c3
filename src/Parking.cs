using UnityEngine;

public class Parking : MonoBehaviour 
{
    GameManager manager;

	void Start ()
    {
        manager = GameObject.Find("EventHandling").GetComponent<GameManager>();
    }
	

	void Update () 
    {
	
	}

    void OnTriggerEnter(Collider other)
    {
        // A Finish-tagged trigger ends the level on panel 3 (failure); any other trigger completes
        // it. Both branches look at the entering collider's parent; a collider without one is ignored.
        if(other.transform.parent == null) return;
        if(other.transform.parent.tag=="Player" && tag=="Finish")
        {
            manager.ActivePanel(3);
        }
        else if(other.transform.parent.tag=="Player")
        {
            manager.ActivePanel(5);
        }
    }
}
