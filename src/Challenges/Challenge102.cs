using System.Collections.Generic;
using Events;
using Gameplay;
using Gameplay.Settings;

namespace Challenges
{
    /// <summary>
    /// Course 102: three sets of small jump, medium jump, U-jump and medium jump, with the
    /// scoring line at 20. It passes if the score values summed over the run reach at least 3.
    /// </summary>
    public class Challenge102 : Challenge
    {
        private int _score;

        public Challenge102(ChallengeType type) : base(102, type)
        {
        }

        public override List<TerrainId> GetTerrains()
        {
            List<TerrainId> terrainIds = new List<TerrainId>();

            terrainIds.Add(TerrainId.StartTerrain);
            terrainIds.Add(TerrainId.SmallJump);
            terrainIds.Add(TerrainId.MediumJump);
            terrainIds.Add(TerrainId.UJump);
            terrainIds.Add(TerrainId.MediumJump);

            terrainIds.Add(TerrainId.SmallJump);
            terrainIds.Add(TerrainId.MediumJump);
            terrainIds.Add(TerrainId.UJump);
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
            // Min and max both set to 20 put the line low enough for an early course. As in course
            // 101, the increment is left alone.
            GameSettings.Set(GameSettings.Id.ScoringLineMinY, 20f);
            GameSettings.Set(GameSettings.Id.ScoringLineMaxY, 20f);
            // int.MaxValue as a float keeps the bonus lines out of reach, so only the scoring line
            // pays.
            GameSettings.Set(GameSettings.Id.HighJumpLineY, int.MaxValue);
            GameSettings.Set(GameSettings.Id.HugeJumpLineY, int.MaxValue);

            GameEvents.AddListener(ScoreEvent.TYPE, OnScore);
        }

        private void OnScore(Event obj)
        {
            // Score carries the increment, not the total, so summing gives the run's score.
            _score += ((ScoreEvent) obj).Score;
        }

        public override bool ValidateChallengeStatsAfterFinishLineReached()
        {
            return _score >= 3;
        }

        public override void CleanUp()
        {
            GameEvents.RemoveListener(ScoreEvent.TYPE, OnScore);
            // Reset so a retry starts from zero.
            _score = 0;
        }
    }
}
