/*
 * Builds course 208 from three groups of paired small woops with medium jumps and U-jumps. It
 * passes at the finish line only if a perfect landing arrived while the listener was registered.
 * SetUpChallenge turns off classic scoring and hooks OnPerfectLanding, which latches _didPerfect.
 * The finish check returns that flag, and CleanUp unhooks the listener and clears it.
 */
using System.Collections.Generic;
using Events;
using Gameplay;
using Gameplay.Settings;

namespace Challenges
{
    /// <summary>
    /// Course 208: pairs of small woops between medium jumps and U-jumps. It passes if any
    /// perfect landing happens.
    /// </summary>
    public class Challenge208 : Challenge
    {
        /// <summary>
        /// Set by the first perfect landing, it stays true through later ones, and only CleanUp
        /// sets it back to false.
        /// </summary>
        private bool _didPerfect;

        public Challenge208(ChallengeType type) : base(208, type)
        {
        }

        public override List<TerrainId> GetTerrains()
        {
            List<TerrainId> terrainIds = new List<TerrainId>();

            terrainIds.Add(TerrainId.StartTerrain);
            terrainIds.Add(TerrainId.SmallWoops);
            terrainIds.Add(TerrainId.SmallWoops);
            terrainIds.Add(TerrainId.MediumJump);
            terrainIds.Add(TerrainId.UJump);

            terrainIds.Add(TerrainId.SmallWoops);
            terrainIds.Add(TerrainId.SmallWoops);
            terrainIds.Add(TerrainId.MediumJump);
            terrainIds.Add(TerrainId.UJump);

            terrainIds.Add(TerrainId.SmallWoops);
            terrainIds.Add(TerrainId.SmallWoops);
            // The last group ends on a medium jump, with no U-jump before the finish line.
            terrainIds.Add(TerrainId.MediumJump);

            terrainIds.Add(TerrainId.FinishLine);

            return terrainIds;
        }

        protected override void SetUpChallenge()
        {
            GameSettings.Set(GameSettings.Id.UseClassicScoring, false);
            // Turned off so the perfect-landing goal is not tied to scoring jumps, as in course 3.
            GameSettings.Set(GameSettings.Id.PerfectNeedsScoringJump, false);

            GameEvents.AddListener(PerfectEvent.PERFECT_LANDING, OnPerfectLanding);
        }

        private void OnPerfectLanding(Event obj)
        {
            _didPerfect = true;
        }

        public override bool ValidateChallengeStatsAfterFinishLineReached()
        {
            // No count is kept, so one perfect landing and five give the same result.
            return _didPerfect;
        }

        public override void CleanUp()
        {
            GameEvents.RemoveListener(PerfectEvent.PERFECT_LANDING, OnPerfectLanding);
            _didPerfect = false;
        }
    }
}
