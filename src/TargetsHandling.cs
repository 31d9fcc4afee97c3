/*
 * Chooses one of three indicator objects by level and points its PlayerTarget at a destination.
 * Start shows the indicator and sets the first target; each later SetTarget call, such as the one
 * TaskControls makes after loading crops, picks a follow-up destination by mode and level.
 */
using UnityEngine;

public class TargetsHandling : MonoBehaviour {

	public GameObject[] indicators;
	public Transform[] first_target;
	public Transform rice_target;
	public Transform parking;

	PlayerTarget player_target;

	int count;
	int index;

	void Start () {
		
		if (DataStorage.current_level < 3) {
			index = 0;
		}
		
		else if(DataStorage.current_level == 3){
			index = 1;
		}
		
		else if(DataStorage.current_level > 3){
			index = 2;
		}
		
		indicators[index].SetActive(true);
		player_target = indicators[index].transform.GetComponent<PlayerTarget>();
	
		SetTarget();
	}

	public void SetTarget(){

		// count is zero only on the call from Start, and every call after that takes the second
		// branch.
		if(count == 0){
			if(DataStorage.current_mode == 0 || DataStorage.current_level != 3){
				// first_target is indexed by level, so it needs an entry for each level that
				// reaches here; entry 3 also serves as the mode 0 follow-up for levels below 3.
				player_target.target = first_target[DataStorage.current_level];
			}
			
			else{
				player_target.target = rice_target;
			}
			
			count++;
		}
		
		else{
			if(DataStorage.current_mode == 0 && DataStorage.current_level < 3){
				player_target.target = first_target[3];
			}
			
			else if(DataStorage.current_mode == 1 && DataStorage.current_level < 3){
				player_target.target = rice_target;
			}
			
			// Level 4 always ends on parking, while levels 3 and 5 keep their first target on
			// later calls.
			if(DataStorage.current_level == 4){
				player_target.target = parking;
			}
		}
	}	
}
