using System.Collections.Generic;
using Events;
using Gameplay;
using Gameplay.Settings;

namespace Challenges
{
    /// <summary>
    /// Course 204: two short sets of small jump, step-up, small jump and camel back. Every
    /// landing after the course starts must be perfect.
    /// </summary>
    public class Challenge204 : Challenge
    {
        private bool _failed;

        public Challenge204(ChallengeType type) : base(204, type)
        {
        }

        public override List<TerrainId> GetTerrains()
        {
            List<TerrainId> terrainIds = new List<TerrainId>();

            terrainIds.Add(TerrainId.StartFlatTerrain);
            terrainIds.Add(TerrainId.SmallJump);
            terrainIds.Add(TerrainId.StepUp);
            terrainIds.Add(TerrainId.SmallJump);
            terrainIds.Add(TerrainId.CamelBack);

            terrainIds.Add(TerrainId.SmallJump);
            terrainIds.Add(TerrainId.StepUp);
            terrainIds.Add(TerrainId.SmallJump);
            terrainIds.Add(TerrainId.CamelBack);

            terrainIds.Add(TerrainId.FinishLine);

            return terrainIds;
        }

        protected override void SetUpChallenge()
        {
            GameSettings.Set(GameSettings.Id.UseClassicScoring, false);
            GameSettings.Set(GameSettings.Id.PerfectNeedsScoringJump, false);
            // Landings are watched only from the started event on, as in course 7, so the reset
            // before the start does not count.
            GameEvents.AddListener(ChallengeEvent.Started, StartWatchingJumps);
        }

        private void StartWatchingJumps(Event obj)
        {
            GameEvents.AddListener(PerfectEvent.NON_PERFECT_LANDING, Fail);
        }

        private void Fail(Event obj)
        {
            _failed = true;
            // The flag makes the finish check fail too, not only the failed event sent here.
            GameEvents.DispatchEvent(new ChallengeEvent(ChallengeEvent.Failed, Id));
        }

        public override bool ValidateChallengeStatsAfterFinishLineReached()
        {
            return !_failed;
        }

        public override void CleanUp()
        {
            GameEvents.RemoveListener(ChallengeEvent.Started, StartWatchingJumps);
            GameEvents.RemoveListener(PerfectEvent.NON_PERFECT_LANDING, Fail);
            // Reset so a retry starts unfailed.
            _failed = false;
        }
    }
}
