using System.Collections.Generic;
using Events;
using Gameplay;
using Gameplay.Settings;

namespace Challenges
{
    /// <summary>
    /// Course 105: three big step-ups, each followed by a U-jump and a medium jump. The scoring
    /// line is fixed high at 32, and the summed score must reach 2.
    /// </summary>
    public class Challenge105 : Challenge
    {
        private int _score;

        public Challenge105(ChallengeType type) : base(105, type)
        {
        }

        public override List<TerrainId> GetTerrains()
        {
            List<TerrainId> terrainIds = new List<TerrainId>();

            terrainIds.Add(TerrainId.StartFlatTerrain);
            terrainIds.Add(TerrainId.BigStepUp);
            terrainIds.Add(TerrainId.UJump);
            terrainIds.Add(TerrainId.MediumJump);

            terrainIds.Add(TerrainId.BigStepUp);
            terrainIds.Add(TerrainId.UJump);
            terrainIds.Add(TerrainId.MediumJump);

            terrainIds.Add(TerrainId.BigStepUp);
            terrainIds.Add(TerrainId.UJump);
            terrainIds.Add(TerrainId.MediumJump);

            terrainIds.Add(TerrainId.CamelBack);

            terrainIds.Add(TerrainId.FinishLine);

            return terrainIds;
        }

        protected override void SetUpChallenge()
        {
            // 32 is where the high jump line sits by default, so the course leans on big step-ups
            // for height. Min and max share the value, as in course 101.
            GameSettings.Set(GameSettings.Id.ScoringLineMinY, 32f);
            GameSettings.Set(GameSettings.Id.ScoringLineMaxY, 32f);
            // Moved to int.MaxValue, otherwise the high jump bonus would pay at the same height as
            // the line.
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
            return _score >= 2;
        }

        public override void CleanUp()
        {
            GameEvents.RemoveListener(ScoreEvent.TYPE, OnScore);
            // Reset so a retry starts from zero.
            _score = 0;
        }
    }
}
