/*
 * Plays in-level sound effects and applies saved volumes to three sources: 0 for music, 1 for
 * one-shot effects, and 2 for a second channel at a quarter of the sound volume. The pause path
 * mutes only sources 0 and 2, and unmuting reads DataStorage again instead of restoring the old
 * values.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundManager : MonoBehaviour {

    public AudioSource[] audio_source;
    public AudioClip[] clips;

    public Slider music_slider;
    public Slider sound_slider;

    // Use this for initialization
    void Start()
    {
        music_slider.value = DataStorage.MusicVolume();
        sound_slider.value = DataStorage.SoundVolume();

        audio_source[0].volume = DataStorage.MusicVolume();
        audio_source[1].volume = DataStorage.SoundVolume();
        // Kept at a quarter of the saved sound level; for example, a sound volume of 0.8 gives
        // 0.2.
        audio_source[2].volume = DataStorage.SoundVolume() / 4;
    }

    public void ButtonPress()
    {
        audio_source[1].PlayOneShot(clips[0]);
    }

    public void Collision()
    {
        audio_source[1].PlayOneShot(clips[1]);
    }

    public void LevelComplete()
    {
        audio_source[1].PlayOneShot(clips[2]);
    }

    public void LevelFail()
    {
        audio_source[1].PlayOneShot(clips[3]);
    }

    public void AlertSound()
    {
        // The highest index used, so clips needs at least six entries.
        audio_source[1].PlayOneShot(clips[5]);
    }

    public void MusicVolume()
    {
        DataStorage.MusicVolume(music_slider.value);
        audio_source[0].volume = DataStorage.MusicVolume();
    }

    public void Soundvolume()
    {
        DataStorage.SoundVolume(sound_slider.value);
        audio_source[1].volume = DataStorage.SoundVolume();
        // Keeps source 2 at a quarter of the new slider value, the same ratio Start uses.
        audio_source[2].volume = DataStorage.SoundVolume() / 4;
    }

    public void MusicHandling(bool value)
    {
        if (value)
        {
            audio_source[0].volume = DataStorage.MusicVolume();
        }
        else
        {
            audio_source[0].volume = 0;
        }
    }

    public void SoundHandling(bool value)
    {
        if(value)
        {
            audio_source[2].volume = DataStorage.SoundVolume() / 4;
        }else{
            audio_source[2].volume = 0;
        }
    }
}
