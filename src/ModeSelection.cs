/*
 * Handles the mode-select screen. Wheat is always open, while rice must first be unlocked, either
 * in GameManager after wheat level 5 or through a rewarded video. Each choice sets
 * DataStorage.current_mode before the level-select scene loads, and the video button shows only
 * while rice is still locked.
 */
using UnityEngine;

public class ModeSelection : MonoBehaviour {

    public GameObject video_btn;

    public AudioSource[] audio_source;
    public AudioClip button_clip;

	void Start () 
    {
        if(DataStorage.RiceMode() != 1)
        {
            video_btn.SetActive(true);
        }else{
            video_btn.SetActive(false);
        }

        audio_source [0].volume = DataStorage.MusicVolume ();
        audio_source [1].volume = DataStorage.SoundVolume ();
    }

    public void ControlsHandling (string name)
    {
        if(name == "Back"){
            Application.LoadLevel (Application.loadedLevel - 1);
        }
        else if(name == "Wheat")
        {
            DataStorage.current_mode = 0;
            Application.LoadLevel (Application.loadedLevel + 1);
        }
        else if(name == "Rice")
        {
            // Choosing a locked rice mode starts the unlock video instead of loading; after the
            // video the player has to press Rice again.
            if(DataStorage.RiceMode() == 1){
                DataStorage.current_mode = 1;
                Application.LoadLevel (Application.loadedLevel + 1);
            }else{
                WatchVideo();
            }
        }
    }

    public void VideoComplete()
    {
        DataStorage.RiceMode (1);
        video_btn.SetActive(false);
    }

    public void WatchVideo()
    {
        if (PluginsInitialization.isPluginInitialized)
        {
            ConsoliAds.Instance.ShowRewardedVideo(2);
            PluginsInitialization.isRewarded = false;
        }
    }

    void OnEnable()
    {
        if (PluginsInitialization.isPluginInitialized)
        {
            ConsoliAds.Instance.LoadRewarded(2);
        }

        ConsoliAds.onRewardedVideoAdCompletedEvent += GiveReward;
    }

    /// <summary>
    /// Runs for any completed rewarded video while this screen is enabled; the isRewarded latch
    /// limits it to one unlock per WatchVideo.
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
