using UnityEngine;

public class HarvestingRoller : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

        // Turns 10 degrees per frame about local X, so the spin speed depends on frame rate.
        if(DataStorage.is_harvesting)
        {
            transform.Rotate(Vector3.right*10);
        }
	}
}
