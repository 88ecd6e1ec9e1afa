using System.Collections.Generic;
using Events;
using Gameplay;
using Gameplay.Settings;

namespace Challenges
{
    /// <summary>
    /// Course 302: big step-ups, U-jumps, holes and camel backs. Exactly four perfect landings
    /// are needed. A fifth fails the run at once.
    /// </summary>
    public class Challenge302 : Challenge
    {
        private int _perfectLandingCount;

        public Challenge302(ChallengeType type) : base(302, type)
        {
        }

        public override List<TerrainId> GetTerrains()
        {
            List<TerrainId> terrainIds = new List<TerrainId>();

            terrainIds.Add(TerrainId.StartTerrain);
            terrainIds.Add(TerrainId.BigStepUp);
            terrainIds.Add(TerrainId.SmallJump);
            terrainIds.Add(TerrainId.UJump);
            terrainIds.Add(TerrainId.MediumHole);
            terrainIds.Add(TerrainId.CamelBack);

            terrainIds.Add(TerrainId.StepUp);
            terrainIds.Add(TerrainId.MediumJump);
            terrainIds.Add(TerrainId.UJump);
            terrainIds.Add(TerrainId.SmallHole);
            terrainIds.Add(TerrainId.CamelBack);

            terrainIds.Add(TerrainId.BigStepUp);
            terrainIds.Add(TerrainId.SmallJump);
            terrainIds.Add(TerrainId.UJump);
            terrainIds.Add(TerrainId.MediumHole);
            terrainIds.Add(TerrainId.CamelBack);

            terrainIds.Add(TerrainId.StepUp);
            terrainIds.Add(TerrainId.MediumJump);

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
            // Landings one to four pass silently. The fifth, and each one after it, dispatches a
            // failed event.
            _perfectLandingCount++;
            if (_perfectLandingCount > 4)
            {
                GameEvents.DispatchEvent(new ChallengeEvent(ChallengeEvent.Failed, Id));
            }
        }

        public override bool ValidateChallengeStatsAfterFinishLineReached()
        {
            // Exact equality, so three perfect landings fail here just as six would.
            return _perfectLandingCount == 4;
        }

        public override void CleanUp()
        {
            GameEvents.RemoveListener(PerfectEvent.PERFECT_LANDING, OnPerfectLanding);
            // Reset so a retry counts from zero.
            _perfectLandingCount = 0;
        }
    }
}
