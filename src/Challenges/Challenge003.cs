/*
 * Defines challenge 3: three rounds of step-up, medium jump and U-jump. The player passes with at
 * least one perfect landing. Perfect landings are set to count without a scoring jump. A flag set
 * by the perfect-landing event decides the finish-line check, and CleanUp unsubscribes and resets
 * it.
 */
using System.Collections.Generic;
using Events;
using Gameplay;
using Gameplay.Settings;

namespace Challenges
{
    public class Challenge003 : Challenge
    {
        private bool _didPerfect;

        public Challenge003(ChallengeType type) : base(3, type)
        {
        }

        public override List<TerrainId> GetTerrains()
        {
            List<TerrainId> terrainIds = new List<TerrainId>();

            terrainIds.Add(TerrainId.StartTerrain);
            terrainIds.Add(TerrainId.StepUp);
            terrainIds.Add(TerrainId.MediumJump);
            terrainIds.Add(TerrainId.UJump);
            terrainIds.Add(TerrainId.StepUp);
            terrainIds.Add(TerrainId.MediumJump);
            terrainIds.Add(TerrainId.UJump);
            terrainIds.Add(TerrainId.StepUp);
            terrainIds.Add(TerrainId.MediumJump);
            terrainIds.Add(TerrainId.UJump);

            terrainIds.Add(TerrainId.FinishLine);

            return terrainIds;
        }

        protected override void SetUpChallenge()
        {
            GameSettings.Set(GameSettings.Id.UseClassicScoring, false);
            // Turning this off lets any landing qualify as perfect, whether or not it followed a
            // scoring jump.
            GameSettings.Set(GameSettings.Id.PerfectNeedsScoringJump, false);
            
            // This listener is live from SetUp until CleanUp removes it.
            GameEvents.AddListener(PerfectEvent.PERFECT_LANDING, OnPerfectLanding);
        }

        private void OnPerfectLanding(Event obj)
        {
            _didPerfect = true;
        }

        public override bool ValidateChallengeStatsAfterFinishLineReached()
        {
            // Zero perfect landings fails the run, while one or more passes.
            return _didPerfect;
        }
        
        public override void CleanUp()
        {
            // The flag is cleared so a later attempt cannot inherit a perfect landing from this
            // one.
            GameEvents.RemoveListener(PerfectEvent.PERFECT_LANDING, OnPerfectLanding);
            _didPerfect = false;
        }
    }
}
