/*
 * Keeps a skin's unlocked, selected and new flags as 0/1 ints in PlayerPrefs, under keys built
 * from its type and id names. Subclasses decide when unlocking is allowed through
 * UnlockConditionsAreMet, which TryUnlock checks only while the skin is locked. Unlocking sets the
 * unlocked and new flags, dispatches an unlock event, reports it to analytics and listens for game
 * or challenge starts; the first start with the skin selected clears the new flag and dispatches a
 * first-use event.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Events;
using GameEvent = Events.Event;

namespace Skins
{
    public abstract class BaseSkin
    {
        private readonly string _prefsUnlockedKey;
        private readonly string _prefsSelectedKey;
        private readonly string _prefsIsNewKey;

        protected BaseSkin(SkinType skinType, SkinId skinId)
        {
            Type = skinType;
            Id = skinId;
            
            string skinTypeName = Enum.GetName(typeof(SkinType), skinType);
            string skinIdName = Enum.GetName(typeof(SkinId), skinId);
            
            // E.g. Ground and Beach give Skins_Unlocked_Ground_Beach, so each type and id pair has
            // its own keys.
            _prefsUnlockedKey = "Skins_Unlocked_" + skinTypeName + "_" + skinIdName;
            _prefsSelectedKey = "Skins_Selected_" + skinTypeName + "_" + skinIdName;
            _prefsIsNewKey = "Skins_IsNew_" + skinTypeName + "_" + skinIdName;

            // A skin still new from an earlier session subscribes again here, since listeners are
            // not saved with the flag.
            if (IsNew())
            {
                GameEvents.AddListener(GameStartedEvent.TYPE, OnGameStarted);
                GameEvents.AddListener(ChallengeEvent.Started, OnGameStarted);
            }
        }

        protected abstract bool UnlockConditionsAreMet();
        public abstract string GetProgress();

        public SkinType Type
        {
            get;
            protected set;
        }

        public SkinId Id
        {
            get;
            protected set;
        }

        public bool IsUnlocked()
        {
            return PlayerPrefs.GetInt(_prefsUnlockedKey, 0) == 1;
        }

        public bool IsSelected()
        {
            return PlayerPrefs.GetInt(_prefsSelectedKey, 0) == 1;
        }

        public bool IsNew()
        {
            return PlayerPrefs.GetInt(_prefsIsNewKey, 0) == 1;
        }
        
        public void Select()
        {
            Debug.Log("Selecting skin : " + this);
            // Sets only this skin's flag; no other skin is unselected here.
            PlayerPrefs.SetInt(_prefsSelectedKey, 1);
        }

        public void UnSelect()
        {
            PlayerPrefs.SetInt(_prefsSelectedKey, 0);
        }

        /// <summary>
        /// Also flags the skin as new and listens for the next game or challenge start to clear that
        /// flag.
        /// </summary>
        public virtual void Unlock()
        {
            Debug.Log("Unlocking skin : " + this);
            PlayerPrefs.SetInt(_prefsUnlockedKey, 1);
            PlayerPrefs.SetInt(_prefsIsNewKey, 1);
            
            GameEvents.DispatchEvent(new SkinEvent(SkinEvent.UNLOCKED, Type, Id));
            GameEvents.AddListener(GameStartedEvent.TYPE, OnGameStarted);
            GameEvents.AddListener(ChallengeEvent.Started, OnGameStarted);
            
            Dictionary<string, object> fields = new Dictionary<string, object>();
			fields["Name"] = Enum.GetName(typeof(SkinId), Id);
			fields["Type"] = Enum.GetName(typeof(SkinType), Type);
			CyveBex.TrackCustomEvent("Skin Unlocked", fields);
        }

        public void TryUnlock()
        {
            // Already unlocked skins return early, so repeated checks never re-run Unlock.
            if(IsUnlocked())
            {
                return;
            }
            
            if (UnlockConditionsAreMet())
            {
                Unlock();
            }
        }

        private void OnGameStarted(GameEvent e)
        {
            // Starts with another skin selected leave the flag set and keep listening.
            if (!IsSelected())
            {
                return;
            }
            
            Debug.Log(this + " is not new anymore.");
            PlayerPrefs.SetInt(_prefsIsNewKey, 0);
            GameEvents.RemoveListener(GameStartedEvent.TYPE, OnGameStarted);
            GameEvents.RemoveListener(ChallengeEvent.Started, OnGameStarted);
            GameEvents.DispatchEvent(new SkinEvent(SkinEvent.USED_FIRST_TIME, Type, Id));
        }

        public override string ToString()
        {
            return "Skin(" + Enum.GetName(typeof(SkinType), Type) + ":" + Enum.GetName(typeof(SkinId), Id) + ")";
        }
    }
}
