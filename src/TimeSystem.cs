/*
 * Adds frame time to a running total while TimeStopResume allows it, and writes the total as mm:ss
 * on game over.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimeSystem : MonoBehaviour
{

	public Text game_over_time;
	float time;
	string timeFormat;
	bool check;

	void Start(){
		check = true;
	}

	void Update(){
		if(check){
			time += Time.deltaTime;
		}
	}

	public void TimeStopResume(bool value){
		check = value;
	}

	public void GameOverTime(){
		int minutes = (int)(time/60);
		// For example, 125.7 s gives 2 and 5, which is shown as 02:05.
		int seconds = (int)(time%60);
		timeFormat = string.Format("{0:00}:{1:00}", minutes, seconds);
		game_over_time.text = timeFormat;
	}
}
