/*
 * Signals that a ring was passed or missed, and carries no other data.
 */
namespace Events
{
    public class RingEvent : Event
    {
        public const string Passed = "RingEvent.Passed";
        public const string Missed = "RingEvent.Missed";

        public RingEvent(string type) : base(type) {}
    }
}
