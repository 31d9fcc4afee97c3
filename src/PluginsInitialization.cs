using UnityEngine;

/// <summary>
/// Lives in the main menu and is kept across scenes. Marks the plugins ready once ConsoliAds is
/// there; a later copy, made when the menu loads again, destroys itself.
/// </summary>
public class PluginsInitialization : MonoBehaviour
{
    public static bool isPluginInitialized;
    public static bool isRewarded;
    public static bool isRemoveAds;

    void Awake()
    {
        if (isPluginInitialized)
        {
            Destroy(gameObject);
        }
    }

    void Start()
    {
        DontDestroyOnLoad(gameObject);
        isPluginInitialized = ConsoliAds.Instance != null;
    }
}
