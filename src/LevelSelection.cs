/*
 * Drives the level-select screen for the current mode. Start reads how far that mode is unlocked
 * from DataStorage and styles six level buttons. LevelSelect moves the highlight and updates the
 * objective text, and Select saves the highlighted level and loads the next scene. The level just
 * past the unlocked range can be opened by a rewarded video, whose completion raises the saved
 * unlock count.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelection : MonoBehaviour {

    public Image mode_name;
    public Sprite[] mode_sprites;
    public GameObject[] levels;

    public Sprite[] level_unpressed;
    public Sprite[] level_pressed;
    public Sprite[] level_status;

    public Text objective;
    public string[] wheat_objective;
    public string[] rice_objective;

    public AudioSource[] audio_source;
    public AudioClip button_clip;

    /// <summary>
    /// Highest unlocked level index, from 0 to 5; every level up to and including it can be played.
    /// </summary>
    int level_range;

    /// <summary>
    /// Highlighted level index, or -1 after a locked level was pressed, which makes Select do
    /// nothing.
    /// </summary>
    int current_level;
	void Start () {
        mode_name.sprite = mode_sprites [DataStorage.current_mode];

        if(DataStorage.current_mode == 0)
        {
            level_range = DataStorage.WheatLevel();
        }else{
            level_range = DataStorage.RiceLevel();
        }
        current_level = level_range;

        Debug.Log (DataStorage.current_mode + "   " + level_range);

        audio_source [0].volume = DataStorage.MusicVolume();
        audio_source [1].volume = DataStorage.SoundVolume();

        //Colour Level Icons
        for (int i = 0; i < 6; i++) 
        {
            // Levels up to the range lose their lock overlay, and the range level is drawn
            // pressed. The next level gets status sprite 0, the one a video can unlock, and any
            // level beyond it gets sprite 1. Example: a range of 2 opens 0-2, marks 3 with sprite
            // 0 and marks 4-5 with sprite 1.
            if(i<level_range)
            {
                levels [i].transform.GetChild(0).gameObject.SetActive(false);
            }
            else if(i==level_range)
            {
                levels [i].transform.GetChild(0).gameObject.SetActive(false);
                levels[current_level].transform.GetComponent<Image>().sprite = level_pressed[current_level];
            }
            else if(i == level_range + 1)
            {
                levels [i].transform.GetChild(0).gameObject.SetActive(true);
                levels[i].transform.GetChild(0).GetComponent<Image>().sprite = level_status[0];
            }
            else if(i>level_range)
            {
                levels [i].transform.GetChild(0).gameObject.SetActive(true);
                levels[i].transform.GetChild(0).GetComponent<Image>().sprite = level_status[1];
            }         
        }

        UpdateObjective (current_level);
    }

    /// <summary>
    /// The objective text changes even for a locked level. The old highlight is cleared first. Then
    /// a level within range becomes the selection, the one right after the range starts a rewarded
    /// video, and anything further is only deselected.
    /// </summary>
    public void LevelSelect(int value)
    {
        audio_source [1].PlayOneShot (button_clip);
        UpdateObjective (value);//objective
        if(current_level != -1)
        {
            levels[current_level].transform.GetComponent<Image>().sprite = level_unpressed[current_level];
        }

        if(value <= level_range)
        {
            current_level = value;
            levels[current_level].transform.GetComponent<Image>().sprite = level_pressed[current_level];
        }
        else if(value == level_range + 1)
        {
            WatchVideo();
            // -1 blocks Select until an open level is pressed; VideoComplete does not select the
            // newly unlocked level.
            current_level = -1;
        }else{
            current_level = -1;
        }
    }

    void UpdateObjective(int value)
    {
        if(DataStorage.current_mode == 0)
        {
            objective.text = wheat_objective[value];
        }else{
            objective.text = rice_objective[value];
        }
    }

    public void ControlsHandling (string name)
    {
        audio_source [1].PlayOneShot (button_clip);

        if(name == "Back"){
            Application.LoadLevel (Application.loadedLevel - 1);
        }
        else if(name == "Select" && current_level != -1)
        {
            DataStorage.CurrentLevel(current_level);
            Application.LoadLevel (Application.loadedLevel + 1);
        }
    }

    /// <summary>
    /// After a rewarded video, raises the saved count by one and hides the lock on the next level.
    /// level_range stops at 5 so indexes stay within the six buttons. If a level exists beyond the
    /// new range, it gets the video sprite; for example, a range of 3 becomes 4 and level 5 gets
    /// status sprite 0.
    /// </summary>
    public void VideoComplete()
    {
        if(DataStorage.current_mode == 0){
            DataStorage.WheatLevel (DataStorage.WheatLevel () + 1);
        }else{
            DataStorage.RiceLevel (DataStorage.RiceLevel () + 1);
        }
        levels [level_range + 1].transform.GetChild(0).gameObject.SetActive(false);

        if(level_range < 5)
        {
            level_range = level_range + 1;
        }
        
        if(level_range < 5)
        {
            levels [level_range + 1].transform.GetChild(0).GetComponent<Image>().sprite = level_status[0];
        }
    }

    public void WatchVideo()
    {
        if (PluginsInitialization.isPluginInitialized)
        {
            ConsoliAds.Instance.ShowRewardedVideo(3);
            PluginsInitialization.isRewarded = false;
        }
    }

    void OnEnable()
    {
        if (PluginsInitialization.isPluginInitialized)
        {
            ConsoliAds.Instance.LoadRewarded(3);
        }

        // Subscribed here and removed in OnDisable, so the screen receives completion events only
        // while it is enabled.
        ConsoliAds.onRewardedVideoAdCompletedEvent += GiveReward;
    }

    /// <summary>
    /// isRewarded works as a one-shot latch: WatchVideo clears it, and only the first completion
    /// event after that unlocks a level.
    /// </summary>
    public void GiveReward()
    {        
        if (PluginsInitialization.isRewarded == false)
        {
            VideoComplete();
            PluginsInitialization.isRewarded = true;
        }
    }

    void OnDisable()
    {
        ConsoliAds.onRewardedVideoAdCompletedEvent -= GiveReward;
    }
}
