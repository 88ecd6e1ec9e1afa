/*
 * Lists course 301's pieces in order and sets the two game settings it runs with. It adds no
 * listener and counts nothing, so the finish check passes with no test and CleanUp has nothing to
 * undo.
 */
using System.Collections.Generic;
using Events;
using Gameplay;
using Gameplay.Settings;

namespace Challenges
{
    /// <summary>
    /// Course 301: jumps, U-jumps and pairs of small woops. Classic scoring is off and the
    /// death threshold is lowered to 25.
    /// </summary>
    public class Challenge301 : Challenge
    {
        public Challenge301(ChallengeType type) : base(301, type)
        {
        }

        public override List<TerrainId> GetTerrains()
        {
            // Holds 17 pieces: the start piece, three groups of five obstacles, each with a small
            // woops pair, and the finish line last.
            List<TerrainId> terrainIds = new List<TerrainId>();

            terrainIds.Add(TerrainId.StartTerrain);
            terrainIds.Add(TerrainId.MediumJump);
            terrainIds.Add(TerrainId.SmallWoops);
            terrainIds.Add(TerrainId.SmallWoops);
            terrainIds.Add(TerrainId.UJump);
            terrainIds.Add(TerrainId.StepUp);

            terrainIds.Add(TerrainId.SmallJump);
            terrainIds.Add(TerrainId.SmallWoops);
            terrainIds.Add(TerrainId.SmallWoops);
            terrainIds.Add(TerrainId.MediumJump);
            terrainIds.Add(TerrainId.CamelBack);

            terrainIds.Add(TerrainId.SmallJump);
            terrainIds.Add(TerrainId.SmallWoops);
            terrainIds.Add(TerrainId.SmallWoops);
            terrainIds.Add(TerrainId.UJump);
            terrainIds.Add(TerrainId.MediumJump);

            terrainIds.Add(TerrainId.FinishLine);

            return terrainIds;
        }

        protected override void SetUpChallenge()
        {
            GameSettings.Set(GameSettings.Id.UseClassicScoring, false);
            // 25 is below course 6's 30, so even the woops must be landed gently.
            GameSettings.Set(GameSettings.Id.PlayerDeathMinMagnitude, 25f);
        }

        /// <summary>
        /// Nothing is tracked on this course, so reaching the finish line is enough to pass this
        /// check.
        /// </summary>
        public override bool ValidateChallengeStatsAfterFinishLineReached()
        {
            return true;
        }

        /// <summary>
        /// Left empty because SetUpChallenge adds no listener; the two settings it changed are not
        /// put back here.
        /// </summary>
        public override void CleanUp()
        {
        }
    }
}
