/*
 * Builds course 109 as an ordered list of terrain pieces from start to finish line, and fixes the
 * scoring line. While registered, OnScore adds the Score of every ScoreEvent into _score.
 * SetUpChallenge adds the listener, the finish check compares the sum with 3, and CleanUp removes
 * the listener and clears the sum for the next run.
 */
using System.Collections.Generic;
using Events;
using Gameplay;
using Gameplay.Settings;

namespace Challenges
{
    /// <summary>
    /// Course 109: camel backs, medium jumps, U-jumps and two small holes. The scoring line is
    /// fixed at 30 and the summed score must reach 3.
    /// </summary>
    public class Challenge109 : Challenge
    {
        /// <summary>
        /// Running total of scores, zero until OnScore is registered and set back to zero in
        /// CleanUp.
        /// </summary>
        private int _score;

        public Challenge109(ChallengeType type) : base(109, type)
        {
        }

        public override List<TerrainId> GetTerrains()
        {
            List<TerrainId> terrainIds = new List<TerrainId>();

            // Three groups follow the start. The third swaps the small hole for a step-up and ends
            // on an extra medium jump, so the list holds 15 entries.
            terrainIds.Add(TerrainId.StartTerrain);
            terrainIds.Add(TerrainId.CamelBack);
            terrainIds.Add(TerrainId.MediumJump);
            terrainIds.Add(TerrainId.SmallHole);
            terrainIds.Add(TerrainId.UJump);

            terrainIds.Add(TerrainId.CamelBack);
            terrainIds.Add(TerrainId.MediumJump);
            terrainIds.Add(TerrainId.SmallHole);
            terrainIds.Add(TerrainId.UJump);

            terrainIds.Add(TerrainId.CamelBack);
            terrainIds.Add(TerrainId.MediumJump);
            terrainIds.Add(TerrainId.StepUp);
            terrainIds.Add(TerrainId.UJump);
            terrainIds.Add(TerrainId.MediumJump);

            terrainIds.Add(TerrainId.FinishLine);

            return terrainIds;
        }

        protected override void SetUpChallenge()
        {
            // Min and max both set to 30, just under the default high jump line.
            GameSettings.Set(GameSettings.Id.ScoringLineMinY, 30f);
            GameSettings.Set(GameSettings.Id.ScoringLineMaxY, 30f);
            // The high and huge jump lines are lifted to int.MaxValue, far above the fixed scoring
            // line of 30.
            GameSettings.Set(GameSettings.Id.HighJumpLineY, int.MaxValue);
            GameSettings.Set(GameSettings.Id.HugeJumpLineY, int.MaxValue);

            GameEvents.AddListener(ScoreEvent.TYPE, OnScore);
        }

        private void OnScore(Event obj)
        {
            // One jump scoring 2 counts the same as two jumps scoring 1 each.
            _score += ((ScoreEvent) obj).Score;
        }

        public override bool ValidateChallengeStatsAfterFinishLineReached()
        {
            // For example, scores of 1 and 2 reach 3 and pass, while 1 and 1 give 2 and fail.
            return _score >= 3;
        }

        public override void CleanUp()
        {
            // Unhooking OnScore and zeroing the sum together leave nothing from this run to carry
            // into the next.
            GameEvents.RemoveListener(ScoreEvent.TYPE, OnScore);
            _score = 0;
        }
    }
}
