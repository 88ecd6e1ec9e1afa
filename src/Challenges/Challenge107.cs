/*
 * Defines course 107 as a Challenge. It builds the terrain list, fixes the scoring line and pushes
 * the bonus lines out of reach on setup, and subscribes to score events. It sums each event's
 * Score into _score, compares the total with the goal once the finish line is reached, and
 * unsubscribes and clears the total in CleanUp.
 */
using System.Collections.Generic;
using Events;
using Gameplay;
using Gameplay.Settings;

namespace Challenges
{
    /// <summary>
    /// Course 107: five sets of step-up, U-jump, medium jump and small hole. The scoring line
    /// is fixed at 26 and the summed score must reach 7.
    /// </summary>
    public class Challenge107 : Challenge
    {
        /// <summary>
        /// Running sum of ScoreEvent.Score values received while subscribed; CleanUp is the only
        /// place it is reset.
        /// </summary>
        private int _score;

        public Challenge107(ChallengeType type) : base(107, type)
        {
        }

        /// <summary>
        /// Builds a new list on each call: one start piece, five identical four-piece sets and the
        /// finish line, 22 entries in all.
        /// </summary>
        public override List<TerrainId> GetTerrains()
        {
            List<TerrainId> terrainIds = new List<TerrainId>();

            terrainIds.Add(TerrainId.StartFlatTerrain);
            terrainIds.Add(TerrainId.StepUp);
            terrainIds.Add(TerrainId.UJump);
            terrainIds.Add(TerrainId.MediumJump);
            terrainIds.Add(TerrainId.SmallHole);

            terrainIds.Add(TerrainId.StepUp);
            terrainIds.Add(TerrainId.UJump);
            terrainIds.Add(TerrainId.MediumJump);
            terrainIds.Add(TerrainId.SmallHole);

            terrainIds.Add(TerrainId.StepUp);
            terrainIds.Add(TerrainId.UJump);
            terrainIds.Add(TerrainId.MediumJump);
            terrainIds.Add(TerrainId.SmallHole);

            terrainIds.Add(TerrainId.StepUp);
            terrainIds.Add(TerrainId.UJump);
            terrainIds.Add(TerrainId.MediumJump);
            terrainIds.Add(TerrainId.SmallHole);

            terrainIds.Add(TerrainId.StepUp);
            terrainIds.Add(TerrainId.UJump);
            terrainIds.Add(TerrainId.MediumJump);
            terrainIds.Add(TerrainId.SmallHole);

            terrainIds.Add(TerrainId.FinishLine);

            return terrainIds;
        }

        protected override void SetUpChallenge()
        {
            // Min and max both set to 26, a little under course 101's line, because the goal asks
            // for more scoring jumps.
            GameSettings.Set(GameSettings.Id.ScoringLineMinY, 26f);
            GameSettings.Set(GameSettings.Id.ScoringLineMaxY, 26f);
            GameSettings.Set(GameSettings.Id.HighJumpLineY, int.MaxValue);
            GameSettings.Set(GameSettings.Id.HugeJumpLineY, int.MaxValue);

            // Paired with the RemoveListener in CleanUp, so OnScore stops adding once the run is
            // cleaned up.
            GameEvents.AddListener(ScoreEvent.TYPE, OnScore);
        }

        private void OnScore(Event obj)
        {
            // The cast assumes every event sent under ScoreEvent.TYPE is a ScoreEvent. For
            // example, events carrying 2, 3 and 2 sum to 7, which meets the goal.
            _score += ((ScoreEvent) obj).Score;
        }

        public override bool ValidateChallengeStatsAfterFinishLineReached()
        {
            // The comparison is inclusive, so a total of exactly 7 passes and 6 fails.
            return _score >= 7;
        }

        public override void CleanUp()
        {
            GameEvents.RemoveListener(ScoreEvent.TYPE, OnScore);
            _score = 0;
        }
    }
}
