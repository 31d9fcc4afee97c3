/// <summary>
/// Which screen a rewarded video rewards; see RewardedVideoReward.Reward.
/// </summary>
public enum RewardedVideoType
{
    none,
    ModeReward,
    LevelReward,
    TimeReward
}
