using System.Collections.Generic;
using Events;
using Gameplay;
using Gameplay.Settings;

namespace Challenges
{
    /// <summary>
    /// Course 110: a short run of big step-ups and U-jumps under a line fixed at 36. One
    /// scoring jump is enough, but the line is the highest of all the courses.
    /// </summary>
    public class Challenge110 : Challenge
    {
        private int _score;

        public Challenge110(ChallengeType type) : base(110, type)
        {
        }

        public override List<TerrainId> GetTerrains()
        {
            List<TerrainId> terrainIds = new List<TerrainId>();

            terrainIds.Add(TerrainId.StartFlatTerrain);
            terrainIds.Add(TerrainId.BigStepUp);
            terrainIds.Add(TerrainId.UJump);
            terrainIds.Add(TerrainId.BigStepUp);
            terrainIds.Add(TerrainId.UJump);

            terrainIds.Add(TerrainId.MediumJump);
            terrainIds.Add(TerrainId.BigStepUp);
            terrainIds.Add(TerrainId.UJump);
            terrainIds.Add(TerrainId.MediumJump);

            terrainIds.Add(TerrainId.FinishLine);

            return terrainIds;
        }

        protected override void SetUpChallenge()
        {
            // Min and max both set to 36, above the default high jump line. The goal is a single
            // jump, so the course is built around big step-ups.
            GameSettings.Set(GameSettings.Id.ScoringLineMinY, 36f);
            GameSettings.Set(GameSettings.Id.ScoringLineMaxY, 36f);
            // int.MaxValue as a float puts the high and huge jump lines out of reach.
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
            return _score >= 1;
        }

        public override void CleanUp()
        {
            GameEvents.RemoveListener(ScoreEvent.TYPE, OnScore);
            // Reset so a retry starts from zero.
            _score = 0;
        }
    }
}
