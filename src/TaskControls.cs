/*
 * Sets up the farm scene for the current level and mode, and toggles tool objects along with the
 * DataStorage tool flags that TractorCollision reads. Start clears the four flags, then enables
 * the level's attaching point, field, harvester, loading markers or stock piles. Each tool method
 * swaps a pair, showing index 0 when on and index 1 when off. LoadingCrops pauses the player and
 * starts a coroutine that reveals stock piles, releases the vehicle and asks TargetsHandling for
 * the next target.
 */
using UnityEngine;
using System.Collections;

public class TaskControls : MonoBehaviour {

	public GameObject[] cultivatior;
	public GameObject[] planter;
	public GameObject[] spray;
	public GameObject[] harvesting;
	public GameObject plough;
	public GameObject planter_particles;
	public GameObject spray_particles;

	public GameObject[] fields;
	public GameObject[] attaching_point;

	public GameObject loading_crops_btn;
	public GameObject[] loading_crops_indicator;
	public GameObject[] loading_crops_particle;
	public GameObject[] stock;

	public GameObject[] trolly_parking;
	public GameObject[] loading_indicator;
	public GameObject[] patches;
	public Material[] materials;

	TargetsHandling target_handling;

	GameObject player;
	
	void Start () {
		DataStorage.is_plough = false;
		DataStorage.is_planter = false;
		DataStorage.is_spray = false;
		DataStorage.is_harvesting = false;
		// TargetsHandling must sit on this same GameObject, because wait calls SetTarget on it.
		target_handling = GetComponent<TargetsHandling>();

		// A vehicle must already carry the Player tag; VehicleControl sets it in Awake, which
		// Unity runs before any Start.
		player = GameObject.FindGameObjectWithTag("Player");

		if(DataStorage.current_level < 3){
			attaching_point[DataStorage.current_level].SetActive(true); 

			if (DataStorage.current_level == 1)
			{
				patches[DataStorage.current_mode].GetComponent<MeshRenderer>().material = materials[0];
			}
		
		    else if(DataStorage.current_level == 2){
				fields[DataStorage.current_mode].SetActive(true);
			
				// Mode 0 and mode 1 use separate field, patch and material entries; mode 0 moves
				// its field to a fixed world position, while mode 1 keeps its own x and z.
				if(DataStorage.current_mode == 0){
					patches[DataStorage.current_mode].GetComponent<MeshRenderer>().material = materials[1];
					fields[0].transform.position = new Vector3(0f, 0.7f, 0f);
					fields[0].transform.localScale = new Vector3(1f, 0.3f, 1f);
				}
				else{
					patches[DataStorage.current_mode].GetComponent<MeshRenderer>().material = materials[2];
					fields[1].transform.position = new Vector3(fields[1].transform.position.x, 1.2f, fields[1].transform.position.z);
					fields[1].transform.localScale = new Vector3(1f, 1f, 0.3f);
				}
			
				// Each child of the chosen field must have a BoxCollider, or GetComponent returns
				// null and setting enabled throws.
				for (int i = 0; i < fields[DataStorage.current_mode].transform.childCount; i++)
				{
					fields[DataStorage.current_mode].transform.GetChild(i).GetComponent<BoxCollider>().enabled = false;
				}
			}
		}

		else if (DataStorage.current_level == 3) {
			harvesting[1].SetActive(true); 
			fields[DataStorage.current_mode].SetActive(true);
		}

		else if (DataStorage.current_level == 4) {
			loading_indicator[0].SetActive(true); 
			loading_indicator[1].SetActive(true);
		}
		
		else if (DataStorage.current_level == 5) {
			trolly_parking[1].SetActive(true);
			
			int stock_index = DataStorage.current_mode;
			// stock is interleaved by mode: mode 0 shows entries 0, 2 and 4, and mode 1 shows 1, 3
			// and 5, so the array needs at least six entries.
			for (int i = 0; i < 3; i++)
			{
				stock[stock_index].SetActive(true);
				stock_index += 2 ;
			}
		}
		
	}

	/// <summary>
	/// Only levels 0 to 2 have an idle tool object to show here; other levels change nothing.
	/// </summary>
	public void TaskControlActive(){
		if(DataStorage.current_level == 0){
			cultivatior[1].SetActive(true);
		}
		if(DataStorage.current_level == 1){
			planter[1].SetActive(true);
		}
		if(DataStorage.current_level == 2){
			spray[1].SetActive(true);
		}
	}
	

	public void Plough(bool value){

		if(value){
			plough.transform.localPosition = new Vector3(0f, 0.35f, -2.5f);
			plough.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
		}
		
		else{
			plough.transform.localPosition = new Vector3(0f, 0.75f, -2.5f);
			plough.transform.localRotation = Quaternion.Euler(new Vector3(25f, 0f, 0f));
		}

		// The flag is set between the two swaps, and TractorCollision counts plough samples only
		// while it is true.
		cultivatior[1].SetActive(!value);
		DataStorage.is_plough = value;
		cultivatior[0].SetActive(value);
	}

	public void Planter(bool value){
		planter[1].SetActive(!value);
		DataStorage.is_planter = value;
		planter[0].SetActive(value);
		planter_particles.SetActive(value);
	}

	public void Spray(bool value){
		spray[1].SetActive(!value);
		DataStorage.is_spray = value;
		spray[0].SetActive(value);
		spray_particles.SetActive(value);
	}

	public void Harvesting(bool value){
		harvesting[1].SetActive(!value);
		DataStorage.is_harvesting = value;
		harvesting[0].SetActive(value);
	}

	public void LoadingCrops(){
		loading_crops_btn.SetActive(false);
		// The vehicle stays paused for the whole loading sequence, until wait clears the pause.
		player.GetComponent<EVP.RigidbodyPause>().pause = true;
		loading_crops_indicator[0].SetActive(false);
		loading_crops_indicator[1].SetActive(false);
		loading_crops_particle[DataStorage.current_mode].SetActive(true);
		StartCoroutine(wait());
	}

	IEnumerator wait(){
		int stock_index = DataStorage.current_mode; 
		// Three piles appear 1.5 s apart, so loading lasts 4.5 s; they use the same
		// mode-interleaved indices as the level 5 branch of Start.
		for (int i = 0; i < 3; i++)
		{
			yield return new WaitForSeconds(1.5f);
			stock[stock_index].SetActive(true);
			stock_index += 2;
		}
		
		loading_crops_particle[DataStorage.current_mode].SetActive(false);
		player.GetComponent<EVP.RigidbodyPause>().pause = false;
		trolly_parking[0].SetActive(true);
		// On level 4 this call moves the indicator's target to parking.
		target_handling.SetTarget();
	}
}
