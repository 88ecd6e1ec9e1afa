/*
 * Reports a skin being unlocked, selected or used for the first time. The skin's type and id are
 * kept in readonly fields, and the event type string is passed in separately.
 */
using Skins;

namespace Events
{
    public class SkinEvent : Event
    {
        public const string UNLOCKED = "SkinEvent.Unlocked";
        public const string SELECTED = "SkinEvent.Selected";
        public const string USED_FIRST_TIME = "SkinEvent.Used";

        public readonly SkinType SkinType;
        public readonly SkinId SkinId;

        public SkinEvent(string eventType, SkinType skinType, SkinId skinId) : base(eventType)
        {
            SkinType = skinType;
            SkinId = skinId;
        }
    }
}
