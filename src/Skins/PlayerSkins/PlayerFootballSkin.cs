using Events;

namespace Skins.PlayerSkins
{
    public class PlayerFootballSkin : EventSkin
    {
        public PlayerFootballSkin() : base(SkinType.Player, SkinId.Football,
            "SpecialEvent.NoHandsPerfect")
        { }

        protected override bool UnlockConditionsAreMetWithEvent(Event e)
        {
            // The special event alone unlocks it; nothing else is checked.
            return true;
        }
    }
}
