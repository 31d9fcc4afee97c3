/*
 * Shows the load-crops button while a trigger tagged LoadCrops overlaps this object and hides it
 * when that trigger leaves; the other collider's parent tag is only logged.
 */
using UnityEngine;

public class LoadingCrops : MonoBehaviour {

    public GameObject loading_crops_btn;

	// Use this for initialization
	void Start () {
	
	}

    void OnTriggerEnter(Collider other)
    {
        if(other.transform.parent != null) Debug.Log(other.transform.parent.tag);
        if(other.tag == "LoadCrops")
        {
            loading_crops_btn.SetActive(true);
        }
    }

    void OnTriggerExit(Collider other)
    {
        if(other.tag == "LoadCrops")
        {
            loading_crops_btn.SetActive(false);
        }
    }
}
