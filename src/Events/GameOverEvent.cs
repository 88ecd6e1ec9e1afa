/*
 * Reports the final score and a death effect duration; GameManager dispatches it with a duration
 * of 2.
 */
namespace Events
{
    public class GameOverEvent : Event
    {
        public const string TYPE = "GameOverEvent";

        public GameOverEvent(int score, float deathEffectDuration) : base(TYPE)
        {
            Score = score;
            DeathEffectDuration = deathEffectDuration;
        }

        public int Score { get; private set; }

        public float DeathEffectDuration { get; private set; }
    }
}
