/*
 * Base event whose Type string is the key GameEvents uses to pick listeners.
 */
namespace Events
{
    public class Event
    {
        public Event(string type)
        {
            Type = type;
        }

        public string Type { get; protected set; }
    }
}
