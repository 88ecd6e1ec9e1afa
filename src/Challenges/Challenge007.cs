/*
 * Defines challenge 7: every landing after the challenge starts must be perfect. SetUpChallenge
 * subscribes to the Started event, and only that handler subscribes to non-perfect landings, so
 * landings before the start are ignored. A non-perfect landing sets a failed flag and dispatches
 * ChallengeEvent.Failed. The finish-line check returns the flag's inverse, and CleanUp removes
 * both listeners and clears the flag.
 */
using System.Collections.Generic;
using Events;
using Gameplay;
using Gameplay.Settings;

namespace Challenges
{
    public class Challenge007 : Challenge
    {
        /// <summary>
        /// Set by Fail and cleared only in CleanUp, so it lasts for the rest of the attempt once
        /// set.
        /// </summary>
        private bool _failed;

        public Challenge007(ChallengeType type) : base(7, type)
        {
        }
        
        public override List<TerrainId> GetTerrains()
        {
            List<TerrainId> terrainIds = new List<TerrainId>();

            terrainIds.Add(TerrainId.StartFlatTerrain);
            terrainIds.Add(TerrainId.StepUp);
            terrainIds.Add(TerrainId.CamelBack);
            terrainIds.Add(TerrainId.UJump);
            terrainIds.Add(TerrainId.MediumJump);
            terrainIds.Add(TerrainId.SmallJump);
            terrainIds.Add(TerrainId.StepUp);
            terrainIds.Add(TerrainId.CamelBack);
            terrainIds.Add(TerrainId.UJump);
            terrainIds.Add(TerrainId.MediumJump);
            terrainIds.Add(TerrainId.SmallJump);
            terrainIds.Add(TerrainId.StepUp);
            terrainIds.Add(TerrainId.CamelBack);
            terrainIds.Add(TerrainId.UJump);
            terrainIds.Add(TerrainId.MediumJump);
            terrainIds.Add(TerrainId.SmallJump);

            terrainIds.Add(TerrainId.FinishLine);

            return terrainIds;
        }

        protected override void SetUpChallenge()
        {
            GameSettings.Set(GameSettings.Id.UseClassicScoring, false);
            GameSettings.Set(GameSettings.Id.PerfectNeedsScoringJump, false);
            // The base class may also be listening to Started for this Id, and both handlers
            // receive the same event.
            GameEvents.AddListener(ChallengeEvent.Started, StartWatchingJumps);
        }

        private void StartWatchingJumps(Event obj)
        {
            // Deferring this subscription keeps landings before the Started event from failing the
            // run.
            GameEvents.AddListener(PerfectEvent.NON_PERFECT_LANDING, Fail);
        }

        private void Fail(Event obj)
        {
            _failed = true;
            // Failure is reported at once as well as recorded, so the run can end before the
            // finish line.
            GameEvents.DispatchEvent(new ChallengeEvent(ChallengeEvent.Failed, Id));
        }

        public override bool ValidateChallengeStatsAfterFinishLineReached()
        {
            return !_failed;
        }

        public override void CleanUp()
        {
            // Both listeners are removed, because CleanUp can run whether or not Started ever
            // fired.
            GameEvents.RemoveListener(ChallengeEvent.Started, StartWatchingJumps);
            GameEvents.RemoveListener(PerfectEvent.NON_PERFECT_LANDING, Fail);
            _failed = false;
        }
    }
}
