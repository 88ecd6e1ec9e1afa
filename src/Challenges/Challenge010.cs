/*
 * Defines challenge 10: a course with a low ring and a medium ring. Missing either one ends the
 * attempt. As in challenge 5, the ring-missed handler reports failure by dispatching
 * ChallengeEvent.Failed with this Id instead of storing it, so the finish-line check always
 * returns true.
 */
using System.Collections.Generic;
using Events;
using Gameplay;
using Gameplay.Settings;

namespace Challenges
{
    public class Challenge010 : Challenge
    {
        public Challenge010(ChallengeType type) : base(10, type)
        {
        }

        public override List<TerrainId> GetTerrains()
        {
            // The low ring is the fourth entry and the medium ring the ninth, among 17 entries in
            // total.
            List<TerrainId> terrainIds = new List<TerrainId>();

            terrainIds.Add(TerrainId.StartTerrain);
            terrainIds.Add(TerrainId.MediumJump);
            terrainIds.Add(TerrainId.UJump);
            terrainIds.Add(TerrainId.RingLow);
            terrainIds.Add(TerrainId.SmallJump);
            terrainIds.Add(TerrainId.MediumJump);
            terrainIds.Add(TerrainId.UJump);
            terrainIds.Add(TerrainId.MediumJump);
            terrainIds.Add(TerrainId.RingMedium);
            terrainIds.Add(TerrainId.MediumJump);
            terrainIds.Add(TerrainId.SmallJump);
            terrainIds.Add(TerrainId.MediumJump);
            terrainIds.Add(TerrainId.SmallJump);
            terrainIds.Add(TerrainId.MediumJump);
            terrainIds.Add(TerrainId.UJump);

            terrainIds.Add(TerrainId.FinishLine);

            return terrainIds;
        }

        protected override void SetUpChallenge()
        {
            GameSettings.Set(GameSettings.Id.UseClassicScoring, false);
            // Subscribed only for the attempt's lifetime; CleanUp removes it.
            GameEvents.AddListener(RingEvent.Missed, OnRingMissed);
        }

        private void OnRingMissed(Event obj)
        {
            // Every missed ring sends its own Failed event.
            GameEvents.DispatchEvent(new ChallengeEvent(ChallengeEvent.Failed, Id));
        }

        public override bool ValidateChallengeStatsAfterFinishLineReached()
        {
            // A missed ring has already been reported through the event, so arriving here means
            // passing.
            return true;
        }
        
        public override void CleanUp()
        {
            // Nothing else needs resetting, because no failure state is kept.
            GameEvents.RemoveListener(RingEvent.Missed, OnRingMissed);
        }
    }
}
