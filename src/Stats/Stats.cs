/*
 * Counters that each subscribe to a game event in their constructor and grow a stored statistic
 * when it fires. Most add one per event, the score stat adds the event's score, and the
 * scoring-jumps stat counts a jump at most once. Each passes its StatsManager key and a flag to
 * the Stat base. Listeners are never removed here.
 */
namespace Stats
{
    public class TotalHighJumpsStat : Stat
    {
        public TotalHighJumpsStat()
            : base(StatsManager.TotalHighJumpsStatKey, true)
        {
            Events.GameEvents.AddListener(Events.JumpEvent.HIGH, OnHighJump);
        }

        private void OnHighJump(Events.Event obj)
        {
            Increment();
        }
    }

    public class TotalHugeJumpsStat : Stat
    {
        public TotalHugeJumpsStat()
            : base(StatsManager.TotalHugeJumpsStatKey, true)
        {
            Events.GameEvents.AddListener(Events.JumpEvent.HUGE, OnHugeJump);
        }

        private void OnHugeJump(Events.Event obj)
        {
            Increment();
        }
    }

    public class TotalJumpsStat : Stat
    {
        public TotalJumpsStat()
            : base(StatsManager.TotalJumpsStatKey, true)
        {
            Events.GameEvents.AddListener(Events.JumpEvent.STARTED, OnJump);
        }

        private void OnJump(Events.Event e)
        {
            Increment();
        }
    }

    public class TotalPerfectsStat : Stat
    {
        public TotalPerfectsStat()
            : base(StatsManager.TotalPerfectsStatKey, true)
        {
            Events.GameEvents.AddListener(Events.PerfectEvent.PERFECT_LANDING, OnPerfect);
        }

        private void OnPerfect(Events.Event e)
        {
            Increment();
        }
    }

    public class TotalReviveStat : Stat
    {
        /// <summary>
        /// Passes false as the base flag, where every other stat in this namespace passes true.
        /// </summary>
        public TotalReviveStat()
            : base(StatsManager.TotalReviveStatKey, false)
        {
            Events.GameEvents.AddListener(Events.ReviveEvent.TYPE, OnRevive);
        }

        private void OnRevive(Events.Event obj)
        {
            Increment();
        }
    }

    public class TotalScoreStat : Stat
    {
        public TotalScoreStat()
            : base(StatsManager.TotalScoreStatKey, true)
        {
            Events.GameEvents.AddListener(Events.ScoreEvent.TYPE, OnScore);
        }

        private void OnScore(Events.Event e)
        {
            // Adds the event's score value rather than one; the cast assumes every ScoreEvent.TYPE
            // dispatch carries a ScoreEvent.
            Add(((Events.ScoreEvent) e).Score);
        }
    }

    public class TotalScoringJumpsStat : Stat
    {
        /// <summary>
        /// True once a score has been counted for the current jump; cleared at each jump start so
        /// the next jump can count again.
        /// </summary>
        private bool _didScore;

        public TotalScoringJumpsStat()
            : base(StatsManager.TotalScoringJumpsStatKey, true)
        {
            Events.GameEvents.AddListener(Events.JumpEvent.STARTED, OnJumpStart);
            Events.GameEvents.AddListener(Events.ScoreEvent.TYPE, OnScore);
            _didScore = false;
        }

        private void OnJumpStart(Events.Event obj)
        {
            _didScore = false;
        }

        private void OnScore(Events.Event obj)
        {
            // Later scores within the same jump are ignored, so a jump with three score events
            // adds one; a score before any jump start still counts, since the flag begins false.
            if (_didScore)
            {
                return;
            }

            Increment();
            _didScore = true;
        }
    }
}
