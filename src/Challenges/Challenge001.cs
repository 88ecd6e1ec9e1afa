/*
 * Defines challenge 1: a fixed course of jumps and whoops, with classic scoring turned off. It
 * passes on reaching the finish line and has nothing to clean up.
 */
using System.Collections.Generic;
using Gameplay;
using Gameplay.Settings;

namespace Challenges
{
    public class Challenge001 : Challenge
    {
        public Challenge001(ChallengeType challengeType) : base(1, challengeType)
        {
        }

        /// <summary>
        /// Builds a new list on each call with 20 entries in this sequence: start, four alternating
        /// small and medium jumps, ten small whoops, four more jumps, then the finish line.
        /// </summary>
        public override List<TerrainId> GetTerrains()
        {
            List<TerrainId> terrainIds = new List<TerrainId>();
            
            terrainIds.Add(TerrainId.StartTerrain);
            terrainIds.Add(TerrainId.SmallJump);
            terrainIds.Add(TerrainId.MediumJump);
            terrainIds.Add(TerrainId.SmallJump);
            terrainIds.Add(TerrainId.MediumJump);
            
            terrainIds.Add(TerrainId.SmallWoops);
            terrainIds.Add(TerrainId.SmallWoops);
            terrainIds.Add(TerrainId.SmallWoops);
            terrainIds.Add(TerrainId.SmallWoops);
            terrainIds.Add(TerrainId.SmallWoops);
            terrainIds.Add(TerrainId.SmallWoops);
            terrainIds.Add(TerrainId.SmallWoops);
            terrainIds.Add(TerrainId.SmallWoops);
            terrainIds.Add(TerrainId.SmallWoops);
            terrainIds.Add(TerrainId.SmallWoops);
            
            terrainIds.Add(TerrainId.MediumJump);
            terrainIds.Add(TerrainId.SmallJump);
            terrainIds.Add(TerrainId.MediumJump);
            terrainIds.Add(TerrainId.SmallJump);
            
            terrainIds.Add(TerrainId.FinishLine);
            
            return terrainIds;
        }

        protected override void SetUpChallenge()
        {
            // Only the scoring mode is changed; the base SetUp has already applied any mirroring
            // for the type.
            GameSettings.Set(GameSettings.Id.UseClassicScoring, false);
        }

        /// <summary>
        /// No extra condition is checked, so reaching the finish line is enough to pass.
        /// </summary>
        public override bool ValidateChallengeStatsAfterFinishLineReached()
        {
            return true;
        }
        
        public override void CleanUp()
        {
        }
    }
}
