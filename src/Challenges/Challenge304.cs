using System.Collections.Generic;
using Events;
using Gameplay;
using Gameplay.Settings;

namespace Challenges
{
    /// <summary>
    /// Course 304: three sets of big step-up, U-jump, small hole, medium jump, camel back,
    /// medium hole and step-up. Classic scoring is off and the death threshold is lowered to
    /// 35.
    /// </summary>
    public class Challenge304 : Challenge
    {
        public Challenge304(ChallengeType type) : base(304, type)
        {
        }

        public override List<TerrainId> GetTerrains()
        {
            List<TerrainId> terrainIds = new List<TerrainId>();

            terrainIds.Add(TerrainId.StartFlatTerrain);
            terrainIds.Add(TerrainId.BigStepUp);
            terrainIds.Add(TerrainId.UJump);
            terrainIds.Add(TerrainId.SmallHole);
            terrainIds.Add(TerrainId.MediumJump);
            terrainIds.Add(TerrainId.CamelBack);
            terrainIds.Add(TerrainId.MediumHole);
            terrainIds.Add(TerrainId.StepUp);

            terrainIds.Add(TerrainId.BigStepUp);
            terrainIds.Add(TerrainId.UJump);
            terrainIds.Add(TerrainId.SmallHole);
            terrainIds.Add(TerrainId.MediumJump);
            terrainIds.Add(TerrainId.CamelBack);
            terrainIds.Add(TerrainId.MediumHole);
            terrainIds.Add(TerrainId.StepUp);

            terrainIds.Add(TerrainId.BigStepUp);
            terrainIds.Add(TerrainId.UJump);
            terrainIds.Add(TerrainId.SmallHole);
            terrainIds.Add(TerrainId.MediumJump);
            terrainIds.Add(TerrainId.CamelBack);
            terrainIds.Add(TerrainId.MediumHole);
            terrainIds.Add(TerrainId.StepUp);

            terrainIds.Add(TerrainId.FinishLine);

            return terrainIds;
        }

        protected override void SetUpChallenge()
        {
            GameSettings.Set(GameSettings.Id.UseClassicScoring, false);
            // 35 is gentler than course 6's 30, to leave room for the big step-ups and holes.
            GameSettings.Set(GameSettings.Id.PlayerDeathMinMagnitude, 35f);
        }

        public override bool ValidateChallengeStatsAfterFinishLineReached()
        {
            // Finishing is the goal, so no stats are checked.
            return true;
        }

        /// <summary>
        /// Empty because SetUpChallenge subscribes to nothing.
        /// </summary>
        public override void CleanUp()
        {
        }
    }
}
