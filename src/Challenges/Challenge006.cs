/*
 * Defines challenge 6: four rounds of step-up, medium jump, U-jump and camel back. Classic scoring
 * is turned off and PlayerDeathMinMagnitude is set to 30. It passes on reaching the finish line
 * and subscribes to nothing, so its cleanup is empty.
 */
using System.Collections.Generic;
using Events;
using Gameplay;
using Gameplay.Settings;

namespace Challenges
{
    public class Challenge006 : Challenge
    {
        public Challenge006(ChallengeType type) : base(6, type)
        {
        }

        public override List<TerrainId> GetTerrains()
        {
            // The list holds 18 entries: start, four rounds of four obstacles, and the finish
            // line.
            List<TerrainId> terrainIds = new List<TerrainId>();

            terrainIds.Add(TerrainId.StartTerrain);
            terrainIds.Add(TerrainId.StepUp);
            terrainIds.Add(TerrainId.MediumJump);
            terrainIds.Add(TerrainId.UJump);
            terrainIds.Add(TerrainId.CamelBack);
            terrainIds.Add(TerrainId.StepUp);
            terrainIds.Add(TerrainId.MediumJump);
            terrainIds.Add(TerrainId.UJump);
            terrainIds.Add(TerrainId.CamelBack);
            terrainIds.Add(TerrainId.StepUp);
            terrainIds.Add(TerrainId.MediumJump);
            terrainIds.Add(TerrainId.UJump);
            terrainIds.Add(TerrainId.CamelBack);
            terrainIds.Add(TerrainId.StepUp);
            terrainIds.Add(TerrainId.MediumJump);
            terrainIds.Add(TerrainId.UJump);
            terrainIds.Add(TerrainId.CamelBack);

            terrainIds.Add(TerrainId.FinishLine);

            return terrainIds;
        }

        protected override void SetUpChallenge()
        {
            GameSettings.Set(GameSettings.Id.UseClassicScoring, false);
            // The value is stored as a float, like the other numeric settings in these challenges.
            GameSettings.Set(GameSettings.Id.PlayerDeathMinMagnitude, 30f);
        }

        public override bool ValidateChallengeStatsAfterFinishLineReached()
        {
            // Reaching the finish line is the only requirement.
            return true;
        }

        public override void CleanUp()
        {
        }
    }
}
