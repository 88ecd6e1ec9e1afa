using System.Collections.Generic;
using Events;
using Gameplay;
using Gameplay.Settings;

namespace Challenges
{
    /// <summary>
    /// Course 202: two low rings and a medium ring among medium jumps and U-jumps. Missing any
    /// of the three fails the course through a failed event.
    /// </summary>
    public class Challenge202 : Challenge
    {
        public Challenge202(ChallengeType type) : base(202, type)
        {
        }

        public override List<TerrainId> GetTerrains()
        {
            List<TerrainId> terrainIds = new List<TerrainId>();

            terrainIds.Add(TerrainId.StartTerrain);
            terrainIds.Add(TerrainId.MediumJump);
            terrainIds.Add(TerrainId.UJump);
            terrainIds.Add(TerrainId.RingLow);
            terrainIds.Add(TerrainId.SmallJump);
            terrainIds.Add(TerrainId.MediumJump);
            terrainIds.Add(TerrainId.RingMedium);

            terrainIds.Add(TerrainId.SmallJump);
            terrainIds.Add(TerrainId.UJump);
            terrainIds.Add(TerrainId.RingLow);
            terrainIds.Add(TerrainId.MediumJump);
            terrainIds.Add(TerrainId.SmallJump);
            terrainIds.Add(TerrainId.MediumJump);
            terrainIds.Add(TerrainId.UJump);
            terrainIds.Add(TerrainId.MediumJump);

            terrainIds.Add(TerrainId.FinishLine);

            return terrainIds;
        }

        protected override void SetUpChallenge()
        {
            GameSettings.Set(GameSettings.Id.UseClassicScoring, false);
            // Same ring rule as course 10, with a third ring. CleanUp removes the listener again.
            GameEvents.AddListener(RingEvent.Missed, OnRingMissed);
        }

        private void OnRingMissed(Event obj)
        {
            GameEvents.DispatchEvent(new ChallengeEvent(ChallengeEvent.Failed, Id));
        }

        public override bool ValidateChallengeStatsAfterFinishLineReached()
        {
            // A missed ring has already failed the run, so finishing needs no further check.
            return true;
        }

        public override void CleanUp()
        {
            // If this stayed registered, ring misses in later courses would fail this Id.
            GameEvents.RemoveListener(RingEvent.Missed, OnRingMissed);
        }
    }
}
