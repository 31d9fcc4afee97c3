/*
 * Picks and places the player vehicle for the current level, then feeds UI input into its
 * EVP.VehicleController each frame. Awake tags the chosen vehicle Player and enables its
 * controller; Start then finds that vehicle by the tag and sets the camera. The UI callbacks only
 * store values. Update applies those values, smooths steering for button and tilt input, and eases
 * engine volume and pitch.
 */
using UnityEngine;

public class VehicleControl : MonoBehaviour {

	public GameObject[] vehicles;
	public GameObject[] vehicle_pos;
	public GameObject[] tractor_positions;

	public AudioSource audio_source;

    GameObject player;
	CameraControl camera_view;
	EVP.VehicleController vc;
	SteeringWheel steer_wheel;
	Rigidbody vehicle_rigidbody;

	float velocity;
	float steer_value;
	int handbrake_input;
	int input_choice;
	bool is_game_over;
	float smooth_steer;
	
	
	void Awake () {
		// The three level conditions cover every integer, so index is always replaced before use.
		int index = -1;

		if (DataStorage.current_level < 3) {
			index = 0;
			vehicles[0].transform.GetChild(0).gameObject.SetActive(true); 
			vehicles[0].transform.position = tractor_positions[DataStorage.current_level].transform.position;
			vehicles[0].transform.rotation = tractor_positions[DataStorage.current_level].transform.rotation;
		}

		else if (DataStorage.current_level == 3) {
			index = 1; 
		}

		else if (DataStorage.current_level > 3) {
			vehicles[1].transform.position = vehicle_pos[DataStorage.current_mode].transform.position;
			// For levels above 3, vehicles[1] is placed by mode and paused, while vehicles[2]
			// becomes the player.
			vehicles[1].GetComponent<EVP.RigidbodyPause>().pause = true;
			index = 2;
		}
		vehicles[index].tag = "Player";
		vehicles[index].GetComponent<EVP.VehicleController>().enabled = true;
	}

	void Start () {
		camera_view = GetComponent<CameraControl>();
		PlayerManage();
	}

	public void PlayerManage(){
		steer_wheel = GetComponent<SteeringWheel>();
		player = GameObject.FindGameObjectWithTag("Player");
		vc = player.GetComponent<EVP.VehicleController> ();
		vehicle_rigidbody = player.GetComponent<Rigidbody>();

		camera_view.SetCamera();
	}

	void Update () {
	   if(vc != null){
			vc.throttleInput = velocity;
			vc.handbrakeInput = handbrake_input;

			if (input_choice == 0)
			{
				// Each frame closes 5% of the gap: steering from 0 toward 1 reaches 0.05, then
				// 0.0975.
				smooth_steer = Mathf.Lerp (smooth_steer, steer_value, 0.05f);
				vc.steerInput = smooth_steer;
			}

			else if(input_choice == 2){
				vc.steerInput = steer_wheel.GetClampedValue();
			}

			else if(input_choice == 1){
				smooth_steer = Mathf.Lerp (smooth_steer, Input.acceleration.x, 0.05f);
				vc.steerInput = smooth_steer;
			}

			if(!is_game_over){
				// At full throttle in either direction, volume fades toward the sound setting;
				// otherwise it fades toward a quarter of it, at 0.5% of the gap per frame.
				if(velocity == 1 || velocity == -1)
				{
					audio_source.volume = Mathf.Lerp (audio_source.volume, DataStorage. SoundVolume(), 0.005f);
				}
			
				else{	
					audio_source.volume = Mathf.Lerp (audio_source.volume, DataStorage. SoundVolume() / 4, 0.005f);
				}
			
				// Pitch rises to 1.1 only while speed is negative.
				if(vc.speed >= 0){
					audio_source.pitch = 1;
				}
				else if(vc.speed < 0){
					audio_source.pitch = 1.1f;
				}
			}
		}
	}

	public void VelocityInput(int value)
	{
		velocity = value;
	}

	public void StopAudioSource(bool value)
	{
		is_game_over = value;
	}

	public void SteerInput(int value)
	{
		steer_value = value;
	}

	public void HandBrake(int value)
	{
		handbrake_input = value;
	}

	public void SteeringInputChoice(int value)
	{
		input_choice = value;
	}

	public void Reset()
	{
		// Zeroes yaw as well as tilt, so the player ends up facing world forward.
		player.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
	}

	public bool VehicleCheck(){
		Debug.Log(vc.speed);
		// TractorCollision counts plough samples only while this returns true, which means speed
		// is above 1.
		if(vc.speed > 1f){
			return true;
		}
		return false;
	}
}
