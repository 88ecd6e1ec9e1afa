/*
 * Defines challenge 9: a flat start followed by step-ups, small and medium holes, three small
 * whoops and closing jumps. Classic scoring is turned off. It passes on reaching the finish line
 * and needs no cleanup.
 */
using System.Collections.Generic;
using Events;
using Gameplay;
using Gameplay.Settings;

namespace Challenges
{
    public class Challenge009 : Challenge
    {
        public Challenge009(ChallengeType type) : base(9, type)
        {
        }
        
        public override List<TerrainId> GetTerrains()
        {
            // Builds a new list on each call: 12 obstacles between the start and the finish line.
            List<TerrainId> terrainIds = new List<TerrainId>();

            terrainIds.Add(TerrainId.StartFlatTerrain);
            terrainIds.Add(TerrainId.StepUp);
            terrainIds.Add(TerrainId.StepUp);
            terrainIds.Add(TerrainId.SmallHole);
            terrainIds.Add(TerrainId.UJump);
            terrainIds.Add(TerrainId.MediumHole);
            terrainIds.Add(TerrainId.SmallWoops);
            terrainIds.Add(TerrainId.SmallWoops);
            terrainIds.Add(TerrainId.SmallWoops);
            terrainIds.Add(TerrainId.SmallHole);
            terrainIds.Add(TerrainId.SmallJump);
            terrainIds.Add(TerrainId.MediumJump);
            terrainIds.Add(TerrainId.StepUp);

            terrainIds.Add(TerrainId.FinishLine);

            return terrainIds;
        }

        protected override void SetUpChallenge()
        {
            GameSettings.Set(GameSettings.Id.UseClassicScoring, false);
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
