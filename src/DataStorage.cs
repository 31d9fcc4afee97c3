/*
 * Static fields carry the chosen level, mode and tool flags between scenes without needing the
 * object, while each pair of same-named static methods reads or writes one PlayerPrefs key: the
 * integer keys read 0 until set, the volumes 1. The instance check runs in Awake and
 * DontDestroyOnLoad in Start, so the copy that passes the check is the one kept.
 */
using UnityEngine;

/// <summary>
/// Persistent singleton that holds the current level, mode and tool flags, and reads and writes the
/// saved settings and progress in PlayerPrefs. Later copies destroy themselves in Awake.
/// </summary>
public class DataStorage : MonoBehaviour
{
    public static DataStorage instance = null;

    public static int current_level;
    public static int current_mode;

    public static bool is_plough;
    public static bool is_planter;
    public static bool is_spray;
    public static bool is_harvesting;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            // The whole GameObject goes, not just this component.
            Destroy(gameObject);
        }
    }

    void Start()
    {
        DontDestroyOnLoad(gameObject);
    }

    public static int SteeringSelection() { return PlayerPrefs.GetInt("SteeringSelection"); }
    public static void SteeringSelection(int value) { PlayerPrefs.SetInt("SteeringSelection", value); }

    public static int WheatLevel() { return PlayerPrefs.GetInt("WheatLevel"); }
    public static void WheatLevel(int value) { PlayerPrefs.SetInt("WheatLevel", value); }

    public static int RiceLevel() { return PlayerPrefs.GetInt("RiceLevel"); }
    public static void RiceLevel(int value) { PlayerPrefs.SetInt("RiceLevel", value); }

    public static int RiceMode() { return PlayerPrefs.GetInt("RiceMode"); }
    public static void RiceMode(int value) { PlayerPrefs.SetInt("RiceMode", value); }

    public static int Rating() { return PlayerPrefs.GetInt("Rating"); }
    public static void Rating(int value) { PlayerPrefs.SetInt("Rating", value); }

    /// <summary>
    /// An unset volume reads as 1, full volume on a first run.
    /// </summary>
    public static float MusicVolume() { return PlayerPrefs.GetFloat("MusicVolume", 1f); }
    public static void MusicVolume(float value) { PlayerPrefs.SetFloat("MusicVolume", value); }

    public static float SoundVolume() { return PlayerPrefs.GetFloat("SoundVolume", 1f); }
    public static void SoundVolume(float value) { PlayerPrefs.SetFloat("SoundVolume", value); }

    /// <summary>
    /// Unlike the setters above, this writes only the static field, so the level is not saved in
    /// PlayerPrefs.
    /// </summary>
    public static void CurrentLevel(int value)
    {
        current_level = value;
    }
}
