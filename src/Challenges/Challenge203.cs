using System.Collections.Generic;
using Events;
using Gameplay;
using Gameplay.Settings;

namespace Challenges
{
    /// <summary>
    /// Course 203: small jumps with single small woops between them. Classic scoring is off and
    /// the death threshold is lowered to 20.
    /// </summary>
    public class Challenge203 : Challenge
    {
        public Challenge203(ChallengeType type) : base(203, type)
        {
        }

        public override List<TerrainId> GetTerrains()
        {
            List<TerrainId> terrainIds = new List<TerrainId>();

            terrainIds.Add(TerrainId.StartTerrain);
            terrainIds.Add(TerrainId.SmallJump);
            terrainIds.Add(TerrainId.SmallWoops);
            terrainIds.Add(TerrainId.SmallJump);
            terrainIds.Add(TerrainId.SmallWoops);
            terrainIds.Add(TerrainId.MediumJump);
            terrainIds.Add(TerrainId.SmallWoops);
            terrainIds.Add(TerrainId.SmallJump);
            terrainIds.Add(TerrainId.SmallWoops);
            terrainIds.Add(TerrainId.SmallJump);

            terrainIds.Add(TerrainId.FinishLine);

            return terrainIds;
        }

        protected override void SetUpChallenge()
        {
            GameSettings.Set(GameSettings.Id.UseClassicScoring, false);
            // 20 is the lowest threshold of any course, so the pieces are kept small.
            GameSettings.Set(GameSettings.Id.PlayerDeathMinMagnitude, 20f);
        }

        public override bool ValidateChallengeStatsAfterFinishLineReached()
        {
            // Surviving to the finish line is the goal, so no stats are checked.
            return true;
        }

        /// <summary>
        /// Nothing to undo, because SetUpChallenge registers no listeners.
        /// </summary>
        public override void CleanUp()
        {
        }
    }
}
