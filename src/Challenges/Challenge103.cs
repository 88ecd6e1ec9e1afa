using System.Collections.Generic;
using Events;
using Gameplay;
using Gameplay.Settings;

namespace Challenges
{
    /// <summary>
    /// Course 103: step-ups, medium jumps, U-jumps and camel backs, with a big step-up in the
    /// third set. The scoring line is fixed at 24 and the summed score must reach 4.
    /// </summary>
    public class Challenge103 : Challenge
    {
        private int _score;

        public Challenge103(ChallengeType type) : base(103, type)
        {
        }

        public override List<TerrainId> GetTerrains()
        {
            List<TerrainId> terrainIds = new List<TerrainId>();

            terrainIds.Add(TerrainId.StartFlatTerrain);
            terrainIds.Add(TerrainId.StepUp);
            terrainIds.Add(TerrainId.MediumJump);
            terrainIds.Add(TerrainId.UJump);
            terrainIds.Add(TerrainId.CamelBack);

            terrainIds.Add(TerrainId.StepUp);
            terrainIds.Add(TerrainId.MediumJump);
            terrainIds.Add(TerrainId.UJump);
            terrainIds.Add(TerrainId.CamelBack);

            terrainIds.Add(TerrainId.BigStepUp);
            terrainIds.Add(TerrainId.MediumJump);
            terrainIds.Add(TerrainId.UJump);
            terrainIds.Add(TerrainId.CamelBack);

            terrainIds.Add(TerrainId.SmallJump);
            terrainIds.Add(TerrainId.MediumJump);

            terrainIds.Add(TerrainId.FinishLine);

            return terrainIds;
        }

        protected override void SetUpChallenge()
        {
            // Min and max both set to 24. The increment keeps its default, as in course 101.
            GameSettings.Set(GameSettings.Id.ScoringLineMinY, 24f);
            GameSettings.Set(GameSettings.Id.ScoringLineMaxY, 24f);
            // Placed at int.MaxValue so no jump reaches the high or huge lines.
            GameSettings.Set(GameSettings.Id.HighJumpLineY, int.MaxValue);
            GameSettings.Set(GameSettings.Id.HugeJumpLineY, int.MaxValue);

            GameEvents.AddListener(ScoreEvent.TYPE, OnScore);
        }

        private void OnScore(Event obj)
        {
            _score += ((ScoreEvent) obj).Score;
        }

        public override bool ValidateChallengeStatsAfterFinishLineReached()
        {
            return _score >= 4;
        }

        public override void CleanUp()
        {
            GameEvents.RemoveListener(ScoreEvent.TYPE, OnScore);
            // Cleared so a retry does not inherit the last run's points.
            _score = 0;
        }
    }
}
