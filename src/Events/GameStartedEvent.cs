/*
 * Carries no data and is identified only by its fixed type string.
 */
namespace Events
{
    public class GameStartedEvent : Event
    {
        public const string TYPE = "GameStartedEvent";

        public GameStartedEvent() : base(TYPE) {}
    }
}
