/*
 * Runs one gameplay level. ControlsHandling routes UI button names to pausing, scene loads,
 * steering changes, rating and rewarded-video actions, and ActivePanel handles the end of a level.
 * Dialogue panels are reached as children of dialogues by index. Pausing is spread over
 * Time.timeScale, the TimeSystem clock, SoundManager volumes and the player's RigidbodyPause flag,
 * so every resume path has to undo each of these. Start caches the components that the handlers
 * rely on, so it must run before any button is pressed.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using EVP;
using GameAnalyticsSDK;

public class GameManager : MonoBehaviour
{
    public GameObject generic_controls;
    public GameObject vehicle_controls;
    /// <summary>
    /// Assigned in the Inspector and used only to silence or restore vehicle audio;
    /// vehicle_controller, which Start fetches from this GameObject, receives only the steering
    /// choice.
    /// </summary>
    public VehicleControl vehicle_control;

    public GameObject dialogues;

    public GameObject[] pause_btns;
    public Sprite[] pause_btn_unpressed;
    public Sprite[] pause_btn_pressed;

    VehicleControl vehicle_controller;
    SoundManager sound_manager;

    GameObject[] enemy;
    GameObject player;

    TimeSystem time_system;

    /// <summary>
    /// Set only when clearing wheat level 5 unlocks rice mode; after that, Next loads the scene
    /// three back in build order instead of two back.
    /// </summary>
    bool next_mode_unlock;

   

    void Start ()
    {
        vehicle_controller = GetComponent<VehicleControl> ();
        sound_manager = GetComponent<SoundManager> ();  
        // Applies the saved steering choice at level start, so the visible controls and the
        // highlighted pause-menu button match the stored setting.
        ControlSwitching(DataStorage.SteeringSelection());    
        player = GameObject.FindGameObjectWithTag("Player"); 
        time_system = GetComponent<TimeSystem>();
        // Analytics levels are reported one-based, so current_level 0 is sent as "1".
        GameAnalytics.NewProgressionEvent (GAProgressionStatus.Start,"Level",(DataStorage.current_level+1).ToString());
    }

    /// <summary>
    /// Toggles children 1 to 5 of vehicle_controls and leaves child 0 alone. Choice 0 enables
    /// children 1-3, choice 1 enables only child 4, and choice 2 enables children 1 and 5; any
    /// other value hides all five. It then highlights the matching entry among three buttons, so
    /// pause_btns and both sprite arrays need at least three entries.
    /// </summary>
    void ControlSwitching(int input_choice)
    {
        vehicle_controller.SteeringInputChoice (input_choice);

        for(int i=1; i<6; i++)
        {
            if(input_choice==0 && i<4){
                vehicle_controls.transform.GetChild(i).gameObject.SetActive(true);
            }else if(input_choice==2 && (i==5 || i==1)){
                vehicle_controls.transform.GetChild(i).gameObject.SetActive(true);
            }else if(input_choice==1 && i==4){
                vehicle_controls.transform.GetChild(i).gameObject.SetActive(true);
            }else{
                vehicle_controls.transform.GetChild(i).gameObject.SetActive(false);
            }
        }

        for(int i=0; i<3; i++)
        {
            if(i==input_choice){               
                pause_btns[i].GetComponent<Image> ().sprite = pause_btn_pressed [i];             
            }else{
                pause_btns[i].GetComponent<Image> ().sprite = pause_btn_unpressed [i];
            }
        }
    }

    public void ControlsHandling(string name)
    { 
       sound_manager.ButtonPress ();

        // Pause and the three steering buttons keep the game frozen at timeScale 0, because they
        // are pressed while paused. Every other name, including Resume and scene loads, sets
        // timeScale back to 1 before its action runs.
        if(name != "Pause" && name != "0" && name!="1" && name!="2"){
            Time.timeScale = 1;
        }else{
            Time.timeScale = 0;
        }     

        if(name == "Home"){
            // Scene offsets follow build order: Home loads the scene four before this level.
            Application.LoadLevel (Application.loadedLevel-4);
        }
        else if(name == "Pause")
        {
            dialogues.transform.GetChild (0).gameObject.SetActive (true);
            time_system.TimeStopResume (false);
            sound_manager.SoundHandling(false);
        }
        else if(name == "0" || name == "1" || name == "2")
        {
            // Saves the choice first and then refreshes the controls so both agree; int.Parse only
            // ever sees "0", "1" or "2" in this branch.
            DataStorage.SteeringSelection(int.Parse(name));
            ControlSwitching(int.Parse(name));
        }
        else if(name == "Restart")
        {
            Application.LoadLevel (Application.loadedLevel);
        }
        else if(name == "Rate")
        {
            Application.OpenURL(ConsoliAds.Instance.RateUsURL());
            // Setting Rating to 1 stops ActivePanel and waitForGameOver from opening the rating
            // prompt (child 6) again.
            DataStorage.Rating(1);
            dialogues.transform.GetChild (6).gameObject.SetActive (false);
        }
        else if(name == "Dismiss")
        {
            dialogues.transform.GetChild (6).gameObject.SetActive (false);
        }
        else if(name == "Next")
        {
            if(next_mode_unlock){
                Application.LoadLevel (Application.loadedLevel-3);
            }else{
                Application.LoadLevel (Application.loadedLevel-2);
            }
        }
        else if(name == "Game1")
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.game1");
        }
        else if(name == "Game2")
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.game2");
        }
        else if(name == "Game3")
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.game3");
        }
        else if(name == "WatchVideo")
        {
            WatchVideo ();
        }
        else if(name == "CancelVideo")
        {
            FailureToShow ();
        }
        else if(name == "Ok")
        {
            // Closes panel 2 and restores player physics, sound, music, the level timer and
            // vehicle audio through GameResumeHandling(true).
            DeactivePanel (2);
            PlayerStop(false);
            GameResumeHandling(true);
        }

        // Resume sits outside the else-if chain and matches none of its branches, so it runs after
        // timeScale was set back to 1. It reverses Pause by hiding child 0 and restarting the
        // timer and sound.
        if(name == "Resume")
        {
            dialogues.transform.GetChild (0).gameObject.SetActive (false);
            time_system.TimeStopResume (true);
            sound_manager.SoundHandling(true);
        }       
    }

    /// <summary>
    /// Shows dialogue child value after unpausing the player and vehicle audio and restarting the
    /// TimeSystem; waitForSound restores music and sound two seconds later. Value 5 means the level
    /// was won: progress is saved, and finishing rice level 5 turns the value into 7. Values 5 and
    /// 7 wait in waitForGameOver before their panel appears, other values show their panel at once,
    /// and 3 or 4 also count as a failure.
    /// </summary>
    public void ActivePanel(int value)
    {
        PlayerStop(false);
        vehicle_control.StopAudioSource(false);
        time_system.TimeStopResume (true);
        StartCoroutine (waitForSound ());

        if(value == 5)
        {
            GameAnalytics.NewProgressionEvent (GAProgressionStatus.Complete,"Level",(DataStorage.current_level+1).ToString());

            // Progress advances only when the finished level is the highest unlocked one in the
            // current mode, so replaying an earlier level changes nothing. Example: in wheat mode
            // with WheatLevel() at 2 and current_level 2, WheatLevel becomes 3; at level 5, rice
            // mode is unlocked instead.
            if(DataStorage.current_mode == 0 && DataStorage.current_level == DataStorage.WheatLevel())
            {
                if(DataStorage.current_level == 5)
                {
                    DataStorage.RiceMode(1);
                    next_mode_unlock = true;
                }else{
                    DataStorage.WheatLevel(DataStorage.current_level+1);
                }
            }
            else if(DataStorage.current_mode == 1 && DataStorage.current_level == DataStorage.RiceLevel())
            {
                if(DataStorage.current_level == 5)
                {
                    // The last rice level has nothing left to unlock, so panel 7 is shown instead
                    // of panel 5.
                    value = 7;
                }else{
                    DataStorage.RiceLevel(DataStorage.current_level+1);
                }
            }

            time_system.GameOverTime ();
        }


        if(value == 5 || value == 7)
        {
            // Switches the main camera from the vehicle camera to RotateCamera, which orbits the
            // player during the delay before the result panel.
            GameObject camObject = Camera.main.gameObject;
            camObject.GetComponent<VehicleCameraController>().enabled = false;
            camObject.GetComponent<RotateCamera>().enabled = true;
            camObject.transform.rotation = Quaternion.Euler(new Vector3(0,0,0));
            StartCoroutine(waitForGameOver(value));
        }else{
            dialogues.transform.GetChild (value).gameObject.SetActive (true);            
        } 

        if(value == 3 || value == 4)
        {
            // The rating prompt appears only on level index 2, the third level, and only until
            // Rate has set Rating to 1.
            if(DataStorage.current_level == 2 && DataStorage.Rating() != 1)
            {
                dialogues.transform.GetChild (6).gameObject.SetActive (true);
            }

            sound_manager.LevelFail();
            GameAnalytics.NewProgressionEvent (GAProgressionStatus.Fail,"Level",(DataStorage.current_level+1).ToString());
        }  
    }

    /// <summary>
    /// Waits six seconds, then shows the result panel, the rating prompt when due, and the
    /// level-complete sound. WaitForSeconds counts scaled time, so pausing at timeScale 0 during
    /// the wait holds the panel back.
    /// </summary>
    IEnumerator waitForGameOver(int value)
    {
        yield return new WaitForSeconds(6f);
        dialogues.transform.GetChild (value).gameObject.SetActive (true);

            if(DataStorage.current_level == 2 && DataStorage.Rating() != 1)
            {
                dialogues.transform.GetChild (6).gameObject.SetActive (true);
            }
        sound_manager.LevelComplete();
    }

    //Deactive Panels
    public void DeactivePanel(int value)
    {
        dialogues.transform.GetChild (value).gameObject.SetActive (false);   
    }

    /// <summary>
    /// Reached through RewardedVideoReward after a time-reward video. It closes the video offer
    /// (child 1) and resumes play the way ActivePanel does, but shows no panel.
    /// </summary>
    public void VideoComplete()
    {
        DeactivePanel(1);
        PlayerStop(false);
        vehicle_control.StopAudioSource(false);
        time_system.TimeStopResume(true);
        StartCoroutine (waitForSound ());
    }

    /// <summary>
    /// Restores music and the source-2 sound channel two seconds after a resume; until then they
    /// stay at the volumes they had.
    /// </summary>
    IEnumerator waitForSound()
    {
        yield return new WaitForSeconds(2f);
        sound_manager.MusicHandling(true);
        sound_manager.SoundHandling(true);
    }

    /// <summary>
    /// Declining the video closes the offer and goes on to failure panel 4, which brings the fail
    /// sound and the analytics fail event.
    /// </summary>
    public void FailureToShow()
    {
        DeactivePanel(1);
        ActivePanel(4);
    }

    /// <summary>
    /// value is ignored; every call opens the video offer, child 1.
    /// </summary>
    public void RewardedPanel(int value)
    {
        ActivePanel(1);
    }

    /// <summary>
    /// Marks the pending reward as TimeReward so that RewardedVideoReward routes the completion to
    /// VideoComplete here. If the ad plugin is not initialized, nothing happens and the offer panel
    /// stays open.
    /// </summary>
    public void WatchVideo()
    {
        if (PluginsInitialization.isPluginInitialized)
        {
            RewardedVideoReward.instance.m_rewardedVideoType = RewardedVideoType.TimeReward;
            ConsoliAds.Instance.ShowRewardedVideo(4);
            PluginsInitialization.isRewarded = false;
        }
    }

    /// <summary>
    /// true resumes everything and false pauses it; the vehicle-audio and player flags are negated
    /// because those calls take a stop flag.
    /// </summary>
    void GameResumeHandling(bool value)
    {
        sound_manager.SoundHandling(value);
        sound_manager.MusicHandling(value);
        time_system.TimeStopResume (value);
        vehicle_control.StopAudioSource(!value);
        PlayerStop(!value);
    }

    /// <summary>
    /// Finds the Player by tag on each call instead of using the field cached in Start; a missing
    /// tagged object or RigidbodyPause raises a NullReferenceException.
    /// </summary>
    public void PlayerStop(bool value)
    {
        GameObject player =  GameObject.FindGameObjectWithTag("Player");
        player.GetComponent<RigidbodyPause>().pause = value;
    }
}
