using System;
using Events;
using UnityEngine;

namespace Skins {
    //Base class for rewarded video specific skins
    public class RewardedVideoSkin : BaseSkin {
        private string _prefsVideosWatchedCountKey;

        private int _videosToWatchCount;

        //Constructor needs the number of rewarded videos that must be watched
        public RewardedVideoSkin(SkinType skinType, SkinId skinId, int videosToWatchCount) : base(skinType, skinId) {
            // The key holds both type and id, so each skin keeps its own saved count, for example
            // "Skins_RewardedVideo_Player_Wink_VideosCount".
            _prefsVideosWatchedCountKey = "Skins_RewardedVideo_" + Enum.GetName(typeof(SkinType), skinType) + "_" + Enum.GetName(typeof(SkinId), skinId) + "_VideosCount";
            _videosToWatchCount = videosToWatchCount;
        }

        // Returns true when the number of watched videos has been reached
        protected override bool UnlockConditionsAreMet() {
            return PlayerPrefs.GetInt(_prefsVideosWatchedCountKey, 0) >= _videosToWatchCount;
        }

        public void OnRewardedVideoWatched() {
            // The count is read, raised by one and saved before unlocking is tried, so the current
            // video counts towards the goal.
            PlayerPrefs.SetInt(_prefsVideosWatchedCountKey, PlayerPrefs.GetInt(_prefsVideosWatchedCountKey, 0) + 1);
            TryUnlock();
        }

        //Returns current progress towards unlocking in a x/y format
        public override string GetProgress() {
            // The saved count is shown as it is, so it can pass the goal: 4 watched against a goal
            // of 3 reads "4/3".
            return PlayerPrefs.GetInt(_prefsVideosWatchedCountKey, 0) + "/" + _videosToWatchCount;
        }
    }
}
