using UnityEngine;
using NiobiumStudios;
using UnityEngine.UI;

public class scripttt : MonoBehaviour
{
    void OnEnable()
    {
        DailyRewards.GetInstance(0).onClaimPrize += OnClaimPrizeDailyRewards;
    }

    void OnDisable()
    {
        DailyRewards.GetInstance(0).onClaimPrize -= OnClaimPrizeDailyRewards;
    }

    public void OnClaimPrizeDailyRewards(int day)                                // This event is fired when a player claim his daily prize.
    {
        //	Get's the reward based on the day index and show it
        Reward reward = DailyRewards.GetInstance(0).GetReward(day);
        print(reward.unit);
        print(reward.reward);
        print("Prize claimed !!!");
        int value = PlayerPrefs.GetInt("MoneyAmount");
       
        PlayerPrefs.SetInt("MoneyAmount", value + reward.reward);
        print(PlayerPrefs.GetInt("MoneyAmount"));


        PlayerPrefs.Save();
    }
}
