/*
 * Carries a score value under a single fixed type key.
 */
namespace Events
{
    public class ScoreEvent : Event
    {
        public static readonly string TYPE = "ScoreEvent";

        public ScoreEvent(int score) : base(TYPE)
        {
            Score = score;
        }

        public int Score { get; private set; }
    }
}
