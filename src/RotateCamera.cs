/*
 * Orbits the camera around the player for the end-of-level view. It starts at the player's
 * LastView child and turns 40 degrees per second around the world up axis.
 */
using UnityEngine;

public class RotateCamera : MonoBehaviour {

    public GameObject player;
    GameObject view_start_point;

    Vector3 direction;

	// Use this for initialization
	void Start () 
    {
        view_start_point = GameObject.FindGameObjectWithTag("Player").transform.FindChild("LastView").gameObject;
        transform.position = view_start_point.transform.position;
        transform.rotation = view_start_point.transform.rotation;

        player = GameObject.FindGameObjectWithTag("Player");

    // From level index 3 on, the camera turns the opposite way around the axis.
    if(DataStorage.current_level > 2){
            direction = -Vector3.up;
        }else{
            direction = Vector3.up;
        }
    }
	
	// Update is called once per frame
	void Update () 
    {
        transform.RotateAround(player.transform.position,direction,40*Time.deltaTime);
	}
}
