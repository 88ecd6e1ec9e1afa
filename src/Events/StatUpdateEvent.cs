/*
 * Carries one stat as a string key and an integer value, always under the StatUpdateEvent type.
 */
namespace Events
{
    public class StatUpdateEvent : Event
    {
        public static string TYPE = "StatUpdateEvent";

        public StatUpdateEvent(string key, int value) : base(TYPE)
        {
            Key = key;
            Value = value;
        }

        public string Key { get; private set; }

        public int Value { get; private set; }
    }
}
