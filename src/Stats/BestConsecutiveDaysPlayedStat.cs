/*
 * Tracks the longest run of consecutive calendar days with a death or challenge-exit event,
 * storing the last day played and the current run in PlayerPrefs; only the first such event each
 * day counts.
 */
using System;
using System.Globalization;
using Events;
using UnityEngine;

namespace Stats {
    public class BestConsecutiveDaysPlayedStat : Stat {
        const string PrefsLastDayPlayed = "BestConsecutiveDaysPlayed.LastDayPlayed";
        const string PrefsConsecutiveDays = "BestConsecutiveDaysPlayed.ConsecutiveDays";
        public BestConsecutiveDaysPlayedStat()
            : base(StatsManager.BestConsecutiveDaysPlayedStatKey, true) {
            GameEvents.AddListener(DeathEvent.TYPE, OnGamePlayed);
            GameEvents.AddListener(ChallengeEvent.Exit, OnGamePlayed);
        }

        void OnGamePlayed(Events.Event obj) {
            // With no stored day the fallback is DateTime.MinValue, so the gap is far over one day
            // and the run restarts at 1.
            DateTime lastDayPlayed = DateTime.Parse(PlayerPrefs.GetString(PrefsLastDayPlayed, DateTime.MinValue.ToString(CultureInfo.InvariantCulture)), CultureInfo.InvariantCulture);
            if (lastDayPlayed.Equals(DateTime.Today)) return;
            
            PlayerPrefs.SetString(PrefsLastDayPlayed, DateTime.Today.ToString(CultureInfo.InvariantCulture));
            
            // For example, if the last play was Monday, a Tuesday event sees a one-day gap and
            // extends the run; a Wednesday event sees two days, so it resets to 0 before the
            // increment gives 1.
            if ((DateTime.Today - lastDayPlayed).Days > 1) {
                Debug.Log("Player did not play yesterday, resetting consecutive days played.");
                PlayerPrefs.SetInt(PrefsConsecutiveDays, 0);
            }
            
            int consecutiveDaysPlayed = PlayerPrefs.GetInt(PrefsConsecutiveDays, 0);
            consecutiveDaysPlayed++;
            PlayerPrefs.SetInt(PrefsConsecutiveDays, consecutiveDaysPlayed);
            
            UpdateIfBetter(consecutiveDaysPlayed);
        }
    }
}
