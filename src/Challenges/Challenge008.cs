/*
 * Defines challenge 8: the player must make exactly three perfect landings. Perfect landings count
 * without a scoring jump. Each one increments a counter, and the fourth and each later one
 * dispatches ChallengeEvent.Failed. At the finish line only a count of exactly 3 passes. CleanUp
 * unsubscribes and resets the counter for the next attempt.
 */
using System.Collections.Generic;
using Events;
using Gameplay;
using Gameplay.Settings;

namespace Challenges
{
    public class Challenge008 : Challenge
    {
        /// <summary>
        /// Counts perfect landings since SetUp and is reset only by CleanUp.
        /// </summary>
        private int _perfectLandingCount;

        public Challenge008(ChallengeType type) : base(8, type)
        {
        }
        
        public override List<TerrainId> GetTerrains()
        {
            List<TerrainId> terrainIds = new List<TerrainId>();

            terrainIds.Add(TerrainId.StartFlatTerrain);
            terrainIds.Add(TerrainId.MediumJump);
            terrainIds.Add(TerrainId.CamelBack);
            terrainIds.Add(TerrainId.UJump);
            terrainIds.Add(TerrainId.SmallJump);
            terrainIds.Add(TerrainId.StepUp);
            terrainIds.Add(TerrainId.MediumJump);
            terrainIds.Add(TerrainId.CamelBack);
            terrainIds.Add(TerrainId.UJump);
            terrainIds.Add(TerrainId.SmallJump);
            terrainIds.Add(TerrainId.StepUp);
            terrainIds.Add(TerrainId.MediumJump);
            terrainIds.Add(TerrainId.CamelBack);
            terrainIds.Add(TerrainId.UJump);
            terrainIds.Add(TerrainId.SmallJump);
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
            _perfectLandingCount++;
            // The check runs after the increment, so landings 1 to 3 pass silently and landing 4
            // is the first to dispatch Failed.
            if (_perfectLandingCount > 3)
            {
                GameEvents.DispatchEvent(new ChallengeEvent(ChallengeEvent.Failed, Id));
            }
        }

        public override bool ValidateChallengeStatsAfterFinishLineReached()
        {
            // Two perfect landings fail here; four or more had already dispatched Failed before
            // reaching this point.
            return _perfectLandingCount == 3;
        }

        public override void CleanUp()
        {
            GameEvents.RemoveListener(PerfectEvent.PERFECT_LANDING, OnPerfectLanding);
            // Without this reset, the count from the previous attempt would carry into the next
            // one.
            _perfectLandingCount = 0;
        }
    }
}
