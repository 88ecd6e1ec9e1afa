using System.Collections.Generic;
using Events;
using Gameplay;
using Gameplay.Settings;

namespace Challenges
{
    /// <summary>
    /// Course 209: four sets of small jump, medium jump, U-jump, camel back and step-up.
    /// Exactly five perfect landings are needed. A sixth fails the run at once.
    /// </summary>
    public class Challenge209 : Challenge
    {
        private int _perfectLandingCount;

        public Challenge209(ChallengeType type) : base(209, type)
        {
        }

        public override List<TerrainId> GetTerrains()
        {
            List<TerrainId> terrainIds = new List<TerrainId>();

            terrainIds.Add(TerrainId.StartFlatTerrain);
            terrainIds.Add(TerrainId.SmallJump);
            terrainIds.Add(TerrainId.MediumJump);
            terrainIds.Add(TerrainId.UJump);
            terrainIds.Add(TerrainId.CamelBack);
            terrainIds.Add(TerrainId.StepUp);

            terrainIds.Add(TerrainId.SmallJump);
            terrainIds.Add(TerrainId.MediumJump);
            terrainIds.Add(TerrainId.UJump);
            terrainIds.Add(TerrainId.CamelBack);
            terrainIds.Add(TerrainId.StepUp);

            terrainIds.Add(TerrainId.SmallJump);
            terrainIds.Add(TerrainId.MediumJump);
            terrainIds.Add(TerrainId.UJump);
            terrainIds.Add(TerrainId.CamelBack);
            terrainIds.Add(TerrainId.StepUp);

            terrainIds.Add(TerrainId.SmallJump);
            terrainIds.Add(TerrainId.MediumJump);
            terrainIds.Add(TerrainId.UJump);
            terrainIds.Add(TerrainId.CamelBack);
            terrainIds.Add(TerrainId.StepUp);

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
            // Landings one to five pass silently. The sixth, and each one after it, dispatches a
            // failed event.
            _perfectLandingCount++;
            if (_perfectLandingCount > 5)
            {
                GameEvents.DispatchEvent(new ChallengeEvent(ChallengeEvent.Failed, Id));
            }
        }

        public override bool ValidateChallengeStatsAfterFinishLineReached()
        {
            // Exact equality, so four perfect landings fail here just as seven would.
            return _perfectLandingCount == 5;
        }

        public override void CleanUp()
        {
            GameEvents.RemoveListener(PerfectEvent.PERFECT_LANDING, OnPerfectLanding);
            // Reset so a retry counts from zero.
            _perfectLandingCount = 0;
        }
    }
}
