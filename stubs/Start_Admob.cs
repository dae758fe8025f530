// Stand-in for the ad service (AdMob): a rewarded video is always ready; showing it only logs, and it
// pays no reward.
using UnityEngine;

public class Start_Admob
{
    public static Start_Admob Instance { get; } = new Start_Admob();
    public bool RewardVideoIsLoaded() => true;
    public void ShowRewardVideo() => Debug.Log("ads: rewarded video shown, no reward paid");
}
