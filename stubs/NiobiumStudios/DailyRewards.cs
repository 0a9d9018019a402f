/*
 * Stand-in for the daily rewards plug-in: a list of rewards, one a day. ClaimPrize, which its
 * claim button calls, moves once a calendar day to the next reward day (kept in PlayerPrefs) and
 * raises onClaimPrize with that day.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace NiobiumStudios
{
    [Serializable]
    public class Reward
    {
        public string unit;
        public int reward;
    }

    public class DailyRewards : MonoBehaviour
    {
        internal static readonly Dictionary<int, DailyRewards> instances = new Dictionary<int, DailyRewards>();

        public delegate void OnClaimPrize(int day);

        public int instanceId;
        public List<Reward> rewards = new List<Reward>();
        public OnClaimPrize onClaimPrize;

        string DayKey => "DailyRewardsDay" + instanceId;
        string ClaimedKey => "DailyRewardsClaimed" + instanceId;

        void Awake() => instances[instanceId] = this;

        public static DailyRewards GetInstance(int instanceId = 0) => instances.TryGetValue(instanceId, out DailyRewards found) ? found : null;

        /// <summary>Days count from 1.</summary>
        public Reward GetReward(int day) => rewards[day - 1];

        public void ClaimPrize()
        {
            string today = DateTime.Now.ToString("yyyy-MM-dd");
            if (PlayerPrefs.GetString(ClaimedKey) == today)
            {
                return;
            }
            int day = PlayerPrefs.GetInt(DayKey) % rewards.Count + 1;
            PlayerPrefs.SetInt(DayKey, day);
            PlayerPrefs.SetString(ClaimedKey, today);
            PlayerPrefs.Save();
            onClaimPrize?.Invoke(day);
        }
    }
}
