/*
 * Defines challenge 2: a course of 18 medium jumps where the player must score at least once.
 * SetUpChallenge pins the scoring line at a single height and subscribes to score events. A flag
 * records whether any score happened, and the finish-line check reads it. CleanUp unsubscribes and
 * clears the flag, so it has to run between attempts.
 */
using System.Collections.Generic;
using Events;
using Gameplay;
using Gameplay.Settings;

namespace Challenges
{
    public class Challenge002 : Challenge
    {
        /// <summary>
        /// Set by any score event and read only by the finish-line check. CleanUp resets it.
        /// </summary>
        private bool _didScore = false;

        public Challenge002(ChallengeType type) : base(2, type)
        {
        }

        public override List<TerrainId> GetTerrains()
        {
            // The list has 20 entries: start, 18 medium jumps and the finish line.
            List<TerrainId> terrainIds = new List<TerrainId>();
            
            terrainIds.Add(TerrainId.StartTerrain);
            terrainIds.Add(TerrainId.MediumJump);
            terrainIds.Add(TerrainId.MediumJump);
            terrainIds.Add(TerrainId.MediumJump);
            terrainIds.Add(TerrainId.MediumJump);
            terrainIds.Add(TerrainId.MediumJump);
            terrainIds.Add(TerrainId.MediumJump);
            terrainIds.Add(TerrainId.MediumJump);
            terrainIds.Add(TerrainId.MediumJump);
            terrainIds.Add(TerrainId.MediumJump);
            terrainIds.Add(TerrainId.MediumJump);
            terrainIds.Add(TerrainId.MediumJump);
            terrainIds.Add(TerrainId.MediumJump);
            terrainIds.Add(TerrainId.MediumJump);
            terrainIds.Add(TerrainId.MediumJump);
            terrainIds.Add(TerrainId.MediumJump);
            terrainIds.Add(TerrainId.MediumJump);
                        
            terrainIds.Add(TerrainId.MediumJump);
            terrainIds.Add(TerrainId.MediumJump);
            
            terrainIds.Add(TerrainId.FinishLine);
            
            return terrainIds;
        }
        
        protected override void SetUpChallenge()
        {
            // With min and max both 12 and a zero increment, the scoring line stays at one height
            // for the whole run.
            GameSettings.Set(GameSettings.Id.ScoringLineMinY, 12f);
            GameSettings.Set(GameSettings.Id.ScoringLineMaxY, 12f);
            GameSettings.Set(GameSettings.Id.ScoringLineYIncrement, 0f);

            // Both lines are set to int.MaxValue, far above the fixed scoring line at 12.
            GameSettings.Set(GameSettings.Id.HighJumpLineY, int.MaxValue);
            GameSettings.Set(GameSettings.Id.HugeJumpLineY, int.MaxValue);

            // The subscription is made here rather than in the constructor, so it lasts only from
            // SetUp until CleanUp.
            GameEvents.AddListener(ScoreEvent.TYPE, OnScore);
        }

        private void OnScore(Event obj)
        {
            // Only the fact that a score happened matters; the event's contents are not read.
            _didScore = true;
        }

        public override bool ValidateChallengeStatsAfterFinishLineReached()
        {
            return _didScore;
        }
        
        public override void CleanUp()
        {
            // Removing the listener and resetting the flag lets the next attempt start unscored.
            GameEvents.RemoveListener(ScoreEvent.TYPE, OnScore);
            _didScore = false;
        }
    }
}
