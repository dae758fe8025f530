// Stand-in for the analytics service (Google Analytics): it logs each event it is sent.
using UnityEngine;

public class My_GoogleAnalytics
{
    public static My_GoogleAnalytics Instance { get; } = new My_GoogleAnalytics();
    public void Click_Play_Invitation() => Debug.Log("analytics: play invitation clicked");
    public void Send_Score(int score) => Debug.Log("analytics: score " + score);
    public void We_Showed_Button_Reward(bool twenty_coins_or_more) => Debug.Log("analytics: reward button shown, 20 coins or more: " + twenty_coins_or_more);
}
