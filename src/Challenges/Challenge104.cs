using System.Collections.Generic;
using Events;
using Gameplay;
using Gameplay.Settings;

namespace Challenges
{
    /// <summary>
    /// Course 104: two runs of small woops, each followed by jumps, then U-jumps to close. The
    /// scoring line sits low at 16, but the summed score must reach 6.
    /// </summary>
    public class Challenge104 : Challenge
    {
        private int _score;

        public Challenge104(ChallengeType type) : base(104, type)
        {
        }

        public override List<TerrainId> GetTerrains()
        {
            List<TerrainId> terrainIds = new List<TerrainId>();

            terrainIds.Add(TerrainId.StartTerrain);
            terrainIds.Add(TerrainId.SmallWoops);
            terrainIds.Add(TerrainId.SmallWoops);
            terrainIds.Add(TerrainId.SmallWoops);
            terrainIds.Add(TerrainId.MediumJump);
            terrainIds.Add(TerrainId.SmallJump);
            terrainIds.Add(TerrainId.MediumJump);

            terrainIds.Add(TerrainId.SmallWoops);
            terrainIds.Add(TerrainId.SmallWoops);
            terrainIds.Add(TerrainId.SmallWoops);
            terrainIds.Add(TerrainId.MediumJump);
            terrainIds.Add(TerrainId.SmallJump);
            terrainIds.Add(TerrainId.MediumJump);

            terrainIds.Add(TerrainId.UJump);
            terrainIds.Add(TerrainId.MediumJump);
            terrainIds.Add(TerrainId.UJump);
            terrainIds.Add(TerrainId.MediumJump);

            terrainIds.Add(TerrainId.FinishLine);

            return terrainIds;
        }

        protected override void SetUpChallenge()
        {
            // A low line at 16, since the woops give little height. Min and max are set to the same
            // value, as in course 101.
            GameSettings.Set(GameSettings.Id.ScoringLineMinY, 16f);
            GameSettings.Set(GameSettings.Id.ScoringLineMaxY, 16f);
            // int.MaxValue as a float puts the high and huge jump lines out of reach.
            GameSettings.Set(GameSettings.Id.HighJumpLineY, int.MaxValue);
            GameSettings.Set(GameSettings.Id.HugeJumpLineY, int.MaxValue);

            GameEvents.AddListener(ScoreEvent.TYPE, OnScore);
        }

        private void OnScore(Event obj)
        {
            // Sums the Score values, so a perfect multiplier helps reach the goal sooner.
            _score += ((ScoreEvent) obj).Score;
        }

        public override bool ValidateChallengeStatsAfterFinishLineReached()
        {
            return _score >= 6;
        }

        public override void CleanUp()
        {
            GameEvents.RemoveListener(ScoreEvent.TYPE, OnScore);
            // Reset so a retry starts from zero.
            _score = 0;
        }
    }
}
