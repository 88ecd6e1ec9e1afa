/*
 * Builds course 210 as one long ordered terrain list and sets no goal beyond reaching the finish
 * line. SetUpChallenge only turns off classic scoring. No listener is added, so there is no state
 * to track and CleanUp has nothing to undo.
 */
using System.Collections.Generic;
using Events;
using Gameplay;
using Gameplay.Settings;

namespace Challenges
{
    /// <summary>
    /// Course 210: a long track of big step-ups, holes, U-jumps and camel backs. Classic
    /// scoring is off, and reaching the finish is enough.
    /// </summary>
    public class Challenge210 : Challenge
    {
        /// <summary>
        /// Passes 210 and the given type to the base constructor, as the other courses do with
        /// their own numbers.
        /// </summary>
        public Challenge210(ChallengeType type) : base(210, type)
        {
        }

        public override List<TerrainId> GetTerrains()
        {
            List<TerrainId> terrainIds = new List<TerrainId>();

            // Between start and finish lie 22 pieces: four big step-ups, four medium holes, four
            // small holes, three each of U-jumps, camel backs and medium jumps, and one small
            // jump.
            terrainIds.Add(TerrainId.StartFlatTerrain);
            terrainIds.Add(TerrainId.BigStepUp);
            terrainIds.Add(TerrainId.MediumHole);
            terrainIds.Add(TerrainId.UJump);
            terrainIds.Add(TerrainId.SmallHole);
            terrainIds.Add(TerrainId.BigStepUp);
            terrainIds.Add(TerrainId.CamelBack);
            terrainIds.Add(TerrainId.MediumHole);
            terrainIds.Add(TerrainId.MediumJump);
            terrainIds.Add(TerrainId.SmallHole);
            terrainIds.Add(TerrainId.UJump);
            terrainIds.Add(TerrainId.BigStepUp);

            terrainIds.Add(TerrainId.MediumHole);
            terrainIds.Add(TerrainId.CamelBack);
            terrainIds.Add(TerrainId.SmallJump);
            terrainIds.Add(TerrainId.SmallHole);
            terrainIds.Add(TerrainId.MediumJump);
            terrainIds.Add(TerrainId.BigStepUp);
            terrainIds.Add(TerrainId.UJump);
            terrainIds.Add(TerrainId.MediumHole);
            terrainIds.Add(TerrainId.CamelBack);
            terrainIds.Add(TerrainId.SmallHole);
            terrainIds.Add(TerrainId.MediumJump);

            terrainIds.Add(TerrainId.FinishLine);

            return terrainIds;
        }

        /// <summary>
        /// Only classic scoring is changed. Unlike courses 203 and 207, the death threshold is not
        /// lowered here.
        /// </summary>
        protected override void SetUpChallenge()
        {
            GameSettings.Set(GameSettings.Id.UseClassicScoring, false);
        }

        public override bool ValidateChallengeStatsAfterFinishLineReached()
        {
            // There is no goal beyond reaching the finish line. The track is the challenge.
            return true;
        }

        /// <summary>
        /// Empty, because SetUpChallenge registers no listener and the class has no fields to
        /// reset.
        /// </summary>
        public override void CleanUp()
        {
        }
    }
}
