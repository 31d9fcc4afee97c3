/*
 * Runs the main menu. Start makes sure a DataStorage object exists, copies the saved volumes into
 * the sliders and audio sources, highlights the saved steering choice and initializes
 * GameAnalytics. ControlsHandling maps button names to loading the next scene, opening external
 * pages, showing dialogs, saving a steering choice or quitting. The slider callbacks save a volume
 * and apply it at once.
 */
using UnityEngine;
using UnityEngine.UI;
using GameAnalyticsSDK;

public class MainMenu : MonoBehaviour {

    public GameObject data_storage;
    public GameObject[] dialogues;

    public GameObject[] setting_btns;
    public Sprite[] setting_btn_unpressed;
    public Sprite[] setting_btn_pressed;

    public AudioSource[] audio_source;
    public AudioClip button_clip;

    public GameObject remove_ad_btn;

    public Slider music_slider;
    public Slider sound_slider;

    int index;

    void Start ()
    {
        // Instantiates the prefab only when no instance exists, so returning to the menu does not
        // add a second store.
        if(DataStorage.instance == null){
            Debug.Log("instantiate ");
            Instantiate (data_storage);
        }

        music_slider.value = DataStorage.MusicVolume ();
        sound_slider.value = DataStorage.SoundVolume ();

        // Source 0 plays music and source 1 plays button clicks, matching the two sliders.
        audio_source [0].volume = DataStorage.MusicVolume ();
        audio_source [1].volume = DataStorage.SoundVolume ();

        ControlsSwitching (DataStorage.SteeringSelection ());


        GameAnalytics.Initialize ();
    }

    public void ControlsHandling(string name)
    {
        audio_source [1].PlayOneShot (button_clip);

        if(name == "Play")
        {
            Application.LoadLevel (Application.loadedLevel + 1);
        }
        else if(name == "MoreApp")
        {
            Application.OpenURL(ConsoliAds.Instance.MoreFunURL());
        }
        else if(name == "Rate")
        {
            Application.OpenURL(ConsoliAds.Instance.RateUsURL());
        }
        else if(name == "Setting")
        {
            dialogues [0].SetActive (true);
        } 
        else if(name == "Exit")
        {
            dialogues [1].SetActive (true);
        }
        else if(name == "0" || name == "1" || name == "2")
        {
            // Uses the same steering values as the in-game pause menu; GameManager reads the saved
            // value when a level starts.
            DataStorage.SteeringSelection(int.Parse(name));
            ControlsSwitching (int.Parse(name));
        }
        else if(name == "Quit")
        {
            Application.Quit();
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
        else if(name == "Cancel")
        {
            // Cancel closes every dialog, whichever one is open.
            DeactivePanel ();
        }
    }

    public void MusicVolume()
    {
        // The value is saved first and read back, so the audio source always gets exactly what
        // DataStorage holds.
        DataStorage.MusicVolume (music_slider.value);    
        audio_source [0].volume = DataStorage.MusicVolume ();
    }

    public void Soundvolume()
    {
        DataStorage.SoundVolume (sound_slider.value); 
        audio_source [1].volume = DataStorage.SoundVolume ();
    }

    void DeactivePanel()
    {
        for(int i=0; i<dialogues.Length; i++)
        {
            dialogues [i].SetActive (false);
        }
    }

    /// <summary>
    /// Highlights the button at index value and resets the other two; a value outside 0-2 leaves
    /// all three unpressed.
    /// </summary>
    void ControlsSwitching(int value)
    {
        for(int i=0; i<3; i++)
        {
            if(value == i)
            {
                setting_btns [i].GetComponent<Image>().sprite = setting_btn_pressed [i];
            }else{
                setting_btns [i].GetComponent<Image>().sprite = setting_btn_unpressed [i];
            }
        }
    }
}
