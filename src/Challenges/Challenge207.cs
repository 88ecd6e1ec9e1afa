using System.Collections.Generic;
using Events;
using Gameplay;
using Gameplay.Settings;

namespace Challenges
{
    /// <summary>
    /// Course 207: three sets of step-up, big step-up, medium jump, U-jump, medium hole and
    /// small jump. Classic scoring is off and the death threshold is lowered to 40.
    /// </summary>
    public class Challenge207 : Challenge
    {
        public Challenge207(ChallengeType type) : base(207, type)
        {
        }

        public override List<TerrainId> GetTerrains()
        {
            List<TerrainId> terrainIds = new List<TerrainId>();

            terrainIds.Add(TerrainId.StartFlatTerrain);
            terrainIds.Add(TerrainId.StepUp);
            terrainIds.Add(TerrainId.BigStepUp);
            terrainIds.Add(TerrainId.MediumJump);
            terrainIds.Add(TerrainId.UJump);
            terrainIds.Add(TerrainId.MediumHole);
            terrainIds.Add(TerrainId.SmallJump);

            terrainIds.Add(TerrainId.StepUp);
            terrainIds.Add(TerrainId.BigStepUp);
            terrainIds.Add(TerrainId.MediumJump);
            terrainIds.Add(TerrainId.UJump);
            terrainIds.Add(TerrainId.MediumHole);
            terrainIds.Add(TerrainId.SmallJump);

            terrainIds.Add(TerrainId.StepUp);
            terrainIds.Add(TerrainId.BigStepUp);
            terrainIds.Add(TerrainId.MediumJump);
            terrainIds.Add(TerrainId.UJump);
            terrainIds.Add(TerrainId.MediumHole);
            terrainIds.Add(TerrainId.SmallJump);

            terrainIds.Add(TerrainId.FinishLine);

            return terrainIds;
        }

        protected override void SetUpChallenge()
        {
            GameSettings.Set(GameSettings.Id.UseClassicScoring, false);
            // 40 is only a little under the default of 50, to leave room for the big step-ups.
            GameSettings.Set(GameSettings.Id.PlayerDeathMinMagnitude, 40f);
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
