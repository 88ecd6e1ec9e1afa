/*
 * Carries no data; GameManager listens for it to end a run outside challenges.
 */
namespace Events
{
    public class DeathEvent : Event
    {
        public const string TYPE = "DeathEvent";

        public DeathEvent() : base(TYPE) {}
    }
}
