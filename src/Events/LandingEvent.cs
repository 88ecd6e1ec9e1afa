/*
 * Wraps a Landing that may not be validated yet, so calling ComputePerfectLanding on it can throw.
 */
using Gameplay;

namespace Events
{
    public class LandingEvent : Event
    {
        public const string TYPE = "LandingEvent";

        public LandingEvent(Landing landing) : base(TYPE)
        {
            Landing = landing;
        }

        public Landing Landing { get; private set; }
    }
}
