/*
 * Defines challenge 4: a mixed course of 17 obstacles between start and finish, including small
 * holes, camel backs and step-ups. Classic scoring is turned off. It passes on reaching the finish
 * line and needs no cleanup.
 */
using System.Collections.Generic;
using Events;
using Gameplay;
using Gameplay.Settings;

namespace Challenges
{
    public class Challenge004 : Challenge
    {
        public Challenge004(ChallengeType type) : base(4, type)
        {
        }

        public override List<TerrainId> GetTerrains()
        {
            // Returns a new list on each call, with the start terrain first and the finish line
            // last.
            List<TerrainId> terrainIds = new List<TerrainId>();
            
            terrainIds.Add(TerrainId.StartTerrain);
            terrainIds.Add(TerrainId.SmallJump);
            terrainIds.Add(TerrainId.UJump);
            terrainIds.Add(TerrainId.SmallJump);
            terrainIds.Add(TerrainId.CamelBack);
            terrainIds.Add(TerrainId.StepUp);
            terrainIds.Add(TerrainId.UJump);
            terrainIds.Add(TerrainId.SmallHole);
            terrainIds.Add(TerrainId.SmallJump);
            terrainIds.Add(TerrainId.UJump);
            terrainIds.Add(TerrainId.SmallJump);
            terrainIds.Add(TerrainId.SmallHole);
            terrainIds.Add(TerrainId.UJump);
            terrainIds.Add(TerrainId.MediumJump);
            terrainIds.Add(TerrainId.StepUp);
            terrainIds.Add(TerrainId.SmallJump);
            terrainIds.Add(TerrainId.MediumJump);
            terrainIds.Add(TerrainId.SmallJump);

            terrainIds.Add(TerrainId.FinishLine);
            
            return terrainIds;
        }

        protected override void SetUpChallenge()
        {
            // This is the only setting changed; no events are subscribed, so CleanUp has nothing
            // to undo.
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
