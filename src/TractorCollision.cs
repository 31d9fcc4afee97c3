/*
 * Tracks tractor progress in field triggers and reports it to the ProgressBar on EventHandling.
 * Entering a Cultivation area starts a new skid line and a sampler that runs every 0.1 s; while
 * ploughing above speed 1, it extends the line and adds to count. Planting objects are destroyed
 * and counted while the planter or spray is on. Both paths add to the same count.
 */
using UnityEngine;

public class TractorCollision : MonoBehaviour {
	public GameObject prefab;
	GameObject skid;
	VehicleControl vehicle_control;
	ProgressBar bar;
	LineRenderer line_renderer;

	int index;
	int count;
	float y = 1.1f;
	
	void Start () {
		vehicle_control = GameObject.Find("EventHandling").GetComponent<VehicleControl>();
		bar = GameObject.Find("EventHandling").GetComponent<ProgressBar>();
	}
	
	void Update () {

	}

	void OnTriggerEnter(Collider other) {
		if (other.tag == "Cultivation") {
			GenerateSkid();
			ProcessStart();
		}

		else if(other.tag == "Planting"){
			if(DataStorage.is_planter || DataStorage.is_spray){
				Destroy(other.gameObject);
				count++;

				if(DataStorage.current_mode == 0){
					// Mode 0 needs 5 pickups worth 0.2 each, and mode 1 needs 10 pickups worth
					// 0.1.
					bar.UpdateProgress((count * 2)/10f);

					if(count == 5){
						bar.LevelComplete();
					}
				}
				else if(DataStorage.current_mode == 1){
					bar.UpdateProgress((count)/10f);

					if(count == 10){
						bar.LevelComplete();
					}
				}
			}
		}
	}


	void OnTriggerExit(Collider other) {
		if (other.tag == "Cultivation") {
			// Stops the sampler; entering again starts a fresh line, but count carries over.
			CancelInvoke();
		}
	}

	void GenerateSkid(){
		skid = Instantiate(prefab) as GameObject;
		skid.transform.rotation = Quaternion.Euler(new Vector3(90f, 0f, 0f));
		line_renderer = skid.GetComponent<LineRenderer>();
		index = 0;
	}

	void ProcessStart (){
		InvokeRepeating ("SkidGenerate", 0.1f, 0.1f);
	}
	

	void SkidGenerate (){
		if(DataStorage.is_plough && vehicle_control.VehicleCheck()){
			// y grows by 0.0003 for each sample, so 100 samples lift the line by 0.03.
			y += 0.0003f;
			line_renderer.SetVertexCount(index + 1);
			Vector3 line_vertext = new Vector3(transform.position.x, y, transform.position.z);
			line_renderer.SetPosition(index, line_vertext);
			index++;

			count++;
		
			if(DataStorage.current_mode == 0){
				// Mode 0 completes after 100 qualifying samples, at least 10 s of driving, and
				// mode 1 after 200.
				bar.UpdateProgress(((float) count)/100);

				if(count >= 100){
					CancelInvoke();
					bar.LevelComplete();
				}
			}
			else if(DataStorage.current_mode == 1){
				bar.UpdateProgress(((float) count)/200);

				if(count >= 200){
					CancelInvoke();
					bar.LevelComplete();
				}
			}
			Debug.Log(count);
		}
	}
}
