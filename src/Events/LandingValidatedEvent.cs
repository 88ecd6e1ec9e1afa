/*
 * Wraps a Landing under its own type key; the exception text in Landing points perfect-landing
 * listeners to this event.
 */
using Gameplay;

namespace Events
{
    public class LandingValidatedEvent : Event
    {
        public const string TYPE = "LandingValidatedEvent";

        public LandingValidatedEvent(Landing landing) : base(TYPE)
        {
            Landing = landing;
        }

        public Landing Landing { get; private set; }
    }
}
