using UnityEngine;

public class PlayerTarget : MonoBehaviour {

    public Transform target;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
        // Faces the target every frame, and does nothing while the target is unset.
        if(target!=null)
        {
            transform.LookAt (target);
        }

	}
}
