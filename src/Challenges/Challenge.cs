/*
 * Defines the shared base for numbered challenge levels; each subclass supplies a terrain list,
 * settings tweaks, a pass check and cleanup. The base builds a combined Id from the base number
 * and the ChallengeType, and keeps "new" and "complete" flags in PlayerPrefs under keys built from
 * that Id. The constructor subscribes to the Started and Complete challenge events only while the
 * matching flag is unset. Each handler ignores other challenges' Ids, writes its flag and
 * unsubscribes. SetUp applies camera mirroring for the type before calling the subclass's
 * SetUpChallenge.
 */
using System.Collections.Generic;
using Events;
using Gameplay.Settings;
using UnityEngine;

namespace Challenges
{
    public abstract class Challenge
    {
        private readonly string _prefsIsNewKey;
        private readonly string _prefsIsCompleteKey;

        public int BaseId { get; private set; }
        public int Id { get; private set; }
        public ChallengeType Type { get; private set; }

        public abstract List<Gameplay.TerrainId> GetTerrains();
        protected abstract void SetUpChallenge();
        public abstract bool ValidateChallengeStatsAfterFinishLineReached();
        public abstract void CleanUp();


        protected Challenge(int id, ChallengeType type)
        {
            BaseId = id;
            // The type's enum value picks the thousands block, so base 3 with a type value of 2
            // gives 2003. Ids stay distinct while base ids are below 1000, as 101 is.
            Id = id + (int) type * 1000;
            Type = type;

            _prefsIsNewKey = "Challenge_IsNew_" + Id;
            _prefsIsCompleteKey = "Challenge_IsComplete_" + Id;

            if (IsNew())
            {
                GameEvents.AddListener(ChallengeEvent.Started, OnChallengeStarted);   
            }

            if (!IsComplete())
            {
                GameEvents.AddListener(ChallengeEvent.Complete, OnChallengeComplete);   
            }
        }

        public bool IsNew()
        {
            // A missing key reads as 0, so a challenge counts as new until its flag has been
            // written as 1.
            return PlayerPrefs.GetInt(_prefsIsNewKey, 0) != 1;
        }

        public bool IsComplete()
        {
            return PlayerPrefs.GetInt(_prefsIsCompleteKey, 0) == 1;
        }

        public void SetUp()
        {
            // Mirror settings are only switched on here; other types leave them as they already
            // are.
            if (Type == ChallengeType.MirrorX || Type == ChallengeType.MirrorXY)
            {
                GameSettings.Set(GameSettings.Id.CameraMirrorX, true);
            }

            if (Type == ChallengeType.MirrorY || Type == ChallengeType.MirrorXY)
            {
                GameSettings.Set(GameSettings.Id.CameraMirrorY, true);
            }

            SetUpChallenge();
        }

        private void OnChallengeStarted(Events.Event e)
        {
            // Every instance listens to the same event type, so events carrying another
            // challenge's Id are skipped.
            if (((ChallengeEvent)e).Id != Id)
            {
                return;
            }
            
            Debug.Log(this + " is not new anymore.");
            PlayerPrefs.SetInt(_prefsIsNewKey, 1);
            // Unsubscribing after the write means the flag is set once per instance.
            GameEvents.RemoveListener(ChallengeEvent.Started, OnChallengeStarted);
        }
    
        private void OnChallengeComplete(Events.Event e)
        {
            if (((ChallengeEvent)e).Id != Id)
            {
                return;
            }
            
            Debug.Log(this + " is complete.");
            PlayerPrefs.SetInt(_prefsIsCompleteKey, 1);
            GameEvents.RemoveListener(ChallengeEvent.Complete, OnChallengeComplete);
        }

        public override string ToString()
        {
            return "<Challenge:" + Id + ">";
        }
    }
}
