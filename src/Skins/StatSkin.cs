using Challenges;
using Events;
using Stats;

namespace Skins
{
    //Base class for stat specific skins
    public class StatSkin : BaseSkin
    {
        /// <summary>
        /// Key of the stat that is watched and the minimum value at which the skin unlocks.
        /// </summary>
        readonly string _unlockingStatKey;
        readonly int _unlockingStatMinValue;

        //Constructor is passed a stat key and the value that the stat needs to reach for the skin to unlock
        protected StatSkin(SkinType skinType, SkinId skinId, string unlockingStatKey, int unlockingStatMinValue) : base(skinType, skinId)
        {
            _unlockingStatKey = unlockingStatKey;
            _unlockingStatMinValue = unlockingStatMinValue;
            // Skins that are already unlocked never subscribe, so they are not rechecked on every
            // stat update.
            if (!IsUnlocked())
                GameEvents.AddListener(StatUpdateEvent.TYPE, OnStatUpdated);
        }

        /// <summary>
        /// Overrides the base Unlock, so an unlock through TryUnlock removes the listener too.
        /// </summary>
        public override void Unlock()
        {
            base.Unlock();
            GameEvents.RemoveListener(StatUpdateEvent.TYPE, OnStatUpdated);
        }

        // Called when a stat update event is dispatched
        void OnStatUpdated(Event e)
        {
            var updateEvent = (StatUpdateEvent) e;
            // Updates to every stat arrive here, so those with other keys are ignored.
            if (updateEvent.Key != _unlockingStatKey)
                return;
            TryUnlock();
        }

        // Returns true when the stat has reached the value passed in to the constructor
        protected override bool UnlockConditionsAreMet()
        {
            // Throws when the key has no stat, so a skin must only use keys that StatsManager
            // registers.
            var stat = StatsManager.Instance.GetStatForKey(_unlockingStatKey);
            // The goal is reached when the stat equals the minimum: a value of 10 against 10
            // unlocks.
            var reached = stat.Value >= _unlockingStatMinValue;
            if (reached) UnityEngine.Debug.Log(_unlockingStatKey + " has a value of " + stat.Value + " / " + _unlockingStatMinValue);
            return reached;
        }

        public override string GetProgress() {
            Stat stat = StatsManager.Instance.GetStatForKey(_unlockingStatKey);
            return stat.Value + "/" + _unlockingStatMinValue;
        }
    }
}
