using System.Collections.Generic;
using Events;
using Gameplay;
using Gameplay.Settings;

namespace Challenges
{
    /// <summary>
    /// Course 206: two low rings and two medium rings among small jumps, medium jumps and
    /// U-jumps. Missing any of the four fails the course through a failed event.
    /// </summary>
    public class Challenge206 : Challenge
    {
        public Challenge206(ChallengeType type) : base(206, type)
        {
        }

        public override List<TerrainId> GetTerrains()
        {
            List<TerrainId> terrainIds = new List<TerrainId>();

            terrainIds.Add(TerrainId.StartTerrain);
            terrainIds.Add(TerrainId.SmallJump);
            terrainIds.Add(TerrainId.UJump);
            terrainIds.Add(TerrainId.RingLow);
            terrainIds.Add(TerrainId.MediumJump);
            terrainIds.Add(TerrainId.RingMedium);

            terrainIds.Add(TerrainId.SmallJump);
            terrainIds.Add(TerrainId.MediumJump);
            terrainIds.Add(TerrainId.UJump);
            terrainIds.Add(TerrainId.RingLow);

            terrainIds.Add(TerrainId.SmallJump);
            terrainIds.Add(TerrainId.MediumJump);
            terrainIds.Add(TerrainId.RingMedium);
            terrainIds.Add(TerrainId.UJump);
            terrainIds.Add(TerrainId.SmallJump);
            terrainIds.Add(TerrainId.MediumJump);
            terrainIds.Add(TerrainId.SmallJump);

            terrainIds.Add(TerrainId.FinishLine);

            return terrainIds;
        }

        protected override void SetUpChallenge()
        {
            GameSettings.Set(GameSettings.Id.UseClassicScoring, false);
            // Same ring rule as course 10, but with four rings.
            GameEvents.AddListener(RingEvent.Missed, OnRingMissed);
        }

        private void OnRingMissed(Event obj)
        {
            // Failure is reported when the ring is missed, not through the finish check.
            GameEvents.DispatchEvent(new ChallengeEvent(ChallengeEvent.Failed, Id));
        }

        public override bool ValidateChallengeStatsAfterFinishLineReached()
        {
            // Ring misses fail the run when they happen, so finishing needs no further check.
            return true;
        }

        public override void CleanUp()
        {
            // Without this, later courses would also dispatch a failed event for this Id on any
            // missed ring.
            GameEvents.RemoveListener(RingEvent.Missed, OnRingMissed);
        }
    }
}
