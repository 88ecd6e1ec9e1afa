/*
 * Defines challenge 101: a flat start and a big step-up, then four rounds of step-up, small jump,
 * camel back, U-jump and medium jump. With base id 101, the combined Id is 101 plus the type value
 * times 1000. The scoring line is fixed at 28. Score values from ScoreEvents are added up, and the
 * run passes at the finish line with a total of at least 2. CleanUp unsubscribes and resets the
 * total.
 */
using System.Collections.Generic;
using Events;
using Gameplay;
using Gameplay.Settings;

namespace Challenges
{
    public class Challenge101 : Challenge
    {
        /// <summary>
        /// Running sum of ScoreEvent.Score for the current attempt.
        /// </summary>
        private int _score;

        public Challenge101(ChallengeType type) : base(101, type)
        {
        }

        public override List<TerrainId> GetTerrains()
        {
            List<TerrainId> terrainIds = new List<TerrainId>();

            terrainIds.Add(TerrainId.StartFlatTerrain);
            terrainIds.Add(TerrainId.BigStepUp);
            terrainIds.Add(TerrainId.StepUp);
            terrainIds.Add(TerrainId.SmallJump);
            terrainIds.Add(TerrainId.CamelBack);
            terrainIds.Add(TerrainId.UJump);
            terrainIds.Add(TerrainId.MediumJump);
            terrainIds.Add(TerrainId.StepUp);
            terrainIds.Add(TerrainId.SmallJump);
            terrainIds.Add(TerrainId.CamelBack);
            terrainIds.Add(TerrainId.UJump);
            terrainIds.Add(TerrainId.MediumJump);
            terrainIds.Add(TerrainId.StepUp);
            terrainIds.Add(TerrainId.SmallJump);
            terrainIds.Add(TerrainId.CamelBack);
            terrainIds.Add(TerrainId.UJump);
            terrainIds.Add(TerrainId.MediumJump);
            terrainIds.Add(TerrainId.StepUp);
            terrainIds.Add(TerrainId.SmallJump);
            terrainIds.Add(TerrainId.CamelBack);
            terrainIds.Add(TerrainId.UJump);
            terrainIds.Add(TerrainId.MediumJump);

            terrainIds.Add(TerrainId.FinishLine);

            return terrainIds;
        }

        protected override void SetUpChallenge()
        {
            // With min and max both 28, the scoring line sits at one height. Unlike challenge 2,
            // the increment setting is not changed here.
            GameSettings.Set(GameSettings.Id.ScoringLineMinY, 28f);
            GameSettings.Set(GameSettings.Id.ScoringLineMaxY, 28f);
            // Both lines are set to int.MaxValue, far above the scoring line at 28.
            GameSettings.Set(GameSettings.Id.HighJumpLineY, int.MaxValue);
            GameSettings.Set(GameSettings.Id.HugeJumpLineY, int.MaxValue);

            GameEvents.AddListener(ScoreEvent.TYPE, OnScore);
        }

        private void OnScore(Event obj)
        {
            // The event is cast to ScoreEvent; the listener is registered only for
            // ScoreEvent.TYPE.
            _score += ((ScoreEvent) obj).Score;
        }

        public override bool ValidateChallengeStatsAfterFinishLineReached()
        {
            // Two events scoring 1 each give a total of 2 and pass, while a single event scoring 1
            // fails.
            return _score >= 2;
        }

        public override void CleanUp()
        {
            GameEvents.RemoveListener(ScoreEvent.TYPE, OnScore);
            // Without this reset, a later attempt would start with the previous total.
            _score = 0;
        }
    }
}
