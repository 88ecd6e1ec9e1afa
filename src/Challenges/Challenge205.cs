using System.Collections.Generic;
using Events;
using Gameplay;
using Gameplay.Settings;

namespace Challenges
{
    /// <summary>
    /// Course 205: three sets of U-jump, medium jump and step-up, split by small holes. Exactly
    /// two perfect landings are needed. A third fails the run at once.
    /// </summary>
    public class Challenge205 : Challenge
    {
        private int _perfectLandingCount;

        public Challenge205(ChallengeType type) : base(205, type)
        {
        }

        public override List<TerrainId> GetTerrains()
        {
            List<TerrainId> terrainIds = new List<TerrainId>();

            terrainIds.Add(TerrainId.StartFlatTerrain);
            terrainIds.Add(TerrainId.UJump);
            terrainIds.Add(TerrainId.MediumJump);
            terrainIds.Add(TerrainId.StepUp);
            terrainIds.Add(TerrainId.SmallHole);

            terrainIds.Add(TerrainId.UJump);
            terrainIds.Add(TerrainId.MediumJump);
            terrainIds.Add(TerrainId.StepUp);
            terrainIds.Add(TerrainId.SmallHole);

            terrainIds.Add(TerrainId.UJump);
            terrainIds.Add(TerrainId.MediumJump);
            terrainIds.Add(TerrainId.StepUp);
            terrainIds.Add(TerrainId.CamelBack);

            terrainIds.Add(TerrainId.FinishLine);

            return terrainIds;
        }

        protected override void SetUpChallenge()
        {
            GameSettings.Set(GameSettings.Id.UseClassicScoring, false);
            GameSettings.Set(GameSettings.Id.PerfectNeedsScoringJump, false);
            GameEvents.AddListener(PerfectEvent.PERFECT_LANDING, OnPerfectLanding);
        }

        private void OnPerfectLanding(Event obj)
        {
            // Landings one and two pass silently. The third, and each one after it, dispatches a
            // failed event.
            _perfectLandingCount++;
            if (_perfectLandingCount > 2)
            {
                GameEvents.DispatchEvent(new ChallengeEvent(ChallengeEvent.Failed, Id));
            }
        }

        public override bool ValidateChallengeStatsAfterFinishLineReached()
        {
            // Exact equality, so a single perfect landing fails here just as three would.
            return _perfectLandingCount == 2;
        }

        public override void CleanUp()
        {
            GameEvents.RemoveListener(PerfectEvent.PERFECT_LANDING, OnPerfectLanding);
            // Reset so a retry counts from zero.
            _perfectLandingCount = 0;
        }
    }
}
