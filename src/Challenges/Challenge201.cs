using System.Collections.Generic;
using Events;
using Gameplay;
using Gameplay.Settings;

namespace Challenges
{
    /// <summary>
    /// Course 201: two sets of small jump, U-jump, small jump, step-up and camel back. Exactly
    /// one perfect landing is needed. A second fails the run at once.
    /// </summary>
    public class Challenge201 : Challenge
    {
        private int _perfectLandingCount;

        public Challenge201(ChallengeType type) : base(201, type)
        {
        }

        public override List<TerrainId> GetTerrains()
        {
            List<TerrainId> terrainIds = new List<TerrainId>();

            terrainIds.Add(TerrainId.StartFlatTerrain);
            terrainIds.Add(TerrainId.SmallJump);
            terrainIds.Add(TerrainId.UJump);
            terrainIds.Add(TerrainId.SmallJump);
            terrainIds.Add(TerrainId.StepUp);
            terrainIds.Add(TerrainId.CamelBack);

            terrainIds.Add(TerrainId.SmallJump);
            terrainIds.Add(TerrainId.UJump);
            terrainIds.Add(TerrainId.SmallJump);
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
            // The first perfect landing passes silently. Any one after it dispatches a failed
            // event.
            _perfectLandingCount++;
            if (_perfectLandingCount > 1)
            {
                GameEvents.DispatchEvent(new ChallengeEvent(ChallengeEvent.Failed, Id));
            }
        }

        public override bool ValidateChallengeStatsAfterFinishLineReached()
        {
            // Exact equality, so a run with no perfect landing fails here.
            return _perfectLandingCount == 1;
        }

        public override void CleanUp()
        {
            GameEvents.RemoveListener(PerfectEvent.PERFECT_LANDING, OnPerfectLanding);
            // Reset so a retry counts from zero.
            _perfectLandingCount = 0;
        }
    }
}
