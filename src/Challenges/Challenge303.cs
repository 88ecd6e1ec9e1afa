/*
 * Lists course 303's pieces in order and, while the course runs, turns every missed ring into a
 * failed event carrying this course's Id. SetUpChallenge adds the RingEvent.Missed listener and
 * CleanUp removes the same handler, so the two calls belong in pairs; otherwise missed rings would
 * still send failed events for this Id after the course ends. The finish check passes with no
 * test, since failure is reported during the run.
 */
using System.Collections.Generic;
using Events;
using Gameplay;
using Gameplay.Settings;

namespace Challenges
{
    /// <summary>
    /// Course 303: three medium rings and two low rings, each straight after a jump. Missing
    /// any of the five fails the course through a failed event.
    /// </summary>
    public class Challenge303 : Challenge
    {
        public Challenge303(ChallengeType type) : base(303, type)
        {
        }

        public override List<TerrainId> GetTerrains()
        {
            // Holds 21 pieces, five of them rings: in the first two groups a medium ring follows a
            // medium jump and a low ring follows a U-jump, and the third group has only the medium
            // ring.
            List<TerrainId> terrainIds = new List<TerrainId>();

            terrainIds.Add(TerrainId.StartFlatTerrain);
            terrainIds.Add(TerrainId.StepUp);
            terrainIds.Add(TerrainId.MediumJump);
            terrainIds.Add(TerrainId.RingMedium);
            terrainIds.Add(TerrainId.UJump);
            terrainIds.Add(TerrainId.RingLow);

            terrainIds.Add(TerrainId.SmallJump);
            terrainIds.Add(TerrainId.CamelBack);
            terrainIds.Add(TerrainId.MediumJump);
            terrainIds.Add(TerrainId.RingMedium);
            terrainIds.Add(TerrainId.UJump);
            terrainIds.Add(TerrainId.RingLow);

            terrainIds.Add(TerrainId.StepUp);
            terrainIds.Add(TerrainId.SmallJump);
            terrainIds.Add(TerrainId.MediumJump);
            terrainIds.Add(TerrainId.RingMedium);
            terrainIds.Add(TerrainId.UJump);
            terrainIds.Add(TerrainId.SmallJump);
            terrainIds.Add(TerrainId.CamelBack);
            terrainIds.Add(TerrainId.MediumJump);

            terrainIds.Add(TerrainId.FinishLine);

            return terrainIds;
        }

        protected override void SetUpChallenge()
        {
            GameSettings.Set(GameSettings.Id.UseClassicScoring, false);
            // Same ring rule as course 10, with five rings. CleanUp removes the listener again.
            GameEvents.AddListener(RingEvent.Missed, OnRingMissed);
        }

        /// <summary>
        /// Runs on each miss, with no count or guard, so a run that misses two rings dispatches two
        /// failed events.
        /// </summary>
        private void OnRingMissed(Event obj)
        {
            GameEvents.DispatchEvent(new ChallengeEvent(ChallengeEvent.Failed, Id));
        }

        /// <summary>
        /// Each missed ring has already sent its failed event, so nothing is left to test when the
        /// finish line is reached.
        /// </summary>
        public override bool ValidateChallengeStatsAfterFinishLineReached()
        {
            return true;
        }

        public override void CleanUp()
        {
            GameEvents.RemoveListener(RingEvent.Missed, OnRingMissed);
        }
    }
}
