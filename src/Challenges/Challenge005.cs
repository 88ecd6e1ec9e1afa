/*
 * Defines challenge 5: a course with one low ring as its fourth entry. Any missed ring ends the
 * attempt. Instead of keeping state, the ring-missed handler dispatches a ChallengeEvent.Failed
 * carrying this challenge's Id. So the finish-line check always returns true, and failure is
 * reported only through that event.
 */
using System.Collections.Generic;
using Events;
using Gameplay;
using Gameplay.Settings;

namespace Challenges
{
    public class Challenge005 : Challenge
    {
        public Challenge005(ChallengeType type) : base(5, type)
        {
        }

        public override List<TerrainId> GetTerrains()
        {
            List<TerrainId> terrainIds = new List<TerrainId>();

            terrainIds.Add(TerrainId.StartTerrain);
            terrainIds.Add(TerrainId.MediumJump);
            terrainIds.Add(TerrainId.UJump);
            terrainIds.Add(TerrainId.RingLow);
            terrainIds.Add(TerrainId.MediumJump);
            terrainIds.Add(TerrainId.SmallJump);
            terrainIds.Add(TerrainId.MediumJump);
            terrainIds.Add(TerrainId.UJump);
            terrainIds.Add(TerrainId.MediumJump);
            terrainIds.Add(TerrainId.SmallJump);
            terrainIds.Add(TerrainId.MediumJump);
            terrainIds.Add(TerrainId.UJump);
            terrainIds.Add(TerrainId.SmallJump);
            terrainIds.Add(TerrainId.MediumJump);

            terrainIds.Add(TerrainId.FinishLine);

            return terrainIds;
        }

        protected override void SetUpChallenge()
        {
            GameSettings.Set(GameSettings.Id.UseClassicScoring, false);
            
            // Subscribed in SetUp and removed in CleanUp, so misses only count during an active
            // attempt.
            GameEvents.AddListener(RingEvent.Missed, OnRingMissed);
        }

        private void OnRingMissed(Event obj)
        {
            // Passes the combined Id, so listeners can tell which challenge and type failed.
            GameEvents.DispatchEvent(new ChallengeEvent(ChallengeEvent.Failed, Id));
        }

        public override bool ValidateChallengeStatsAfterFinishLineReached()
        {
            // A miss has already been reported as Failed before this runs, so reaching here counts
            // as passing.
            return true;
        }
        
        public override void CleanUp()
        {
            // No state needs resetting because failure is never stored locally.
            GameEvents.RemoveListener(RingEvent.Missed, OnRingMissed);
        }
    }
}
