/*
 * Keeps one object alive across scenes that forwards each completed rewarded video to the screen
 * that asked for it. The caller sets m_rewardedVideoType before showing the ad. Reward then calls
 * VideoComplete on the matching component of the EventHandling object and resets the type to none.
 */
using UnityEngine;

public class RewardedVideoReward : MonoBehaviour
{
    public static RewardedVideoReward instance = null;
    [HideInInspector]
    public RewardedVideoType m_rewardedVideoType;

    // Use this for initialization
    void Awake()
    {
        // A copy created by loading a scene again destroys itself, which keeps the first instance
        // and its single event subscription.
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    // Use this for initialization
    void Start()
    {
        DontDestroyOnLoad(gameObject);
    }

    void OnEnable()
    {
        ConsoliAds.onRewardedVideoAdCompletedEvent += Reward;
    }

    void OnDisable()
    {
        ConsoliAds.onRewardedVideoAdCompletedEvent -= Reward;
    }

    public void Reward()
    {
        if (m_rewardedVideoType == RewardedVideoType.ModeReward)
        {
            GameObject.Find("EventHandling").GetComponent<ModeSelection>().VideoComplete();
        }
        else if (m_rewardedVideoType == RewardedVideoType.LevelReward)
        {
            GameObject.Find("EventHandling").GetComponent<LevelSelection>().VideoComplete();
        }
        else if (m_rewardedVideoType == RewardedVideoType.TimeReward)
        {
            GameObject.Find("EventHandling").GetComponent<GameManager>().VideoComplete();
        }

        m_rewardedVideoType = RewardedVideoType.none;
    }
}
