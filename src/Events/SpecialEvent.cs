/*
 * Carries no data; it flags special moves such as staying still, a no-hands perfect or passing a
 * dune backwards.
 */
namespace Events
{
    public class SpecialEvent : Event
    {
        public const string STAYING_STILL = "SpecialEvent.StayingStill";
        public const string NO_HANDS_PERFECT = "SpecialEvent.NoHandsPerfect";
        public const string BACKWARD_DUNE_PASSED = "SpecialEvent.BackwardsDunePassed";

        public SpecialEvent(string type) : base(type) {}
    }
}
