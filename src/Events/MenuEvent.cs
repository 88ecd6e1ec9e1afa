/*
 * Signals that a menu opened or closed; both keys carry a SkinMenuEvent prefix.
 */
namespace Events
{
    public class MenuEvent : Event
    {
        public const string OPEN = "SkinMenuEvent.Open";
        public const string CLOSE = "SkinMenuEvent.Close";

        public MenuEvent(string type) : base(type) {}
    }
}
