/*
 * Checked on each challenge completion; unlocks once at least 120 challenges are completed,
 * whichever challenge fired the event.
 */
using Challenges;
using Events;

namespace Skins.PlayerSkins
{
    public class PlayerLavaSkin : EventSkin
    {
        public PlayerLavaSkin() : base(SkinType.Player, SkinId.Lava,
            ChallengeEvent.Complete)
        { }

        protected override bool UnlockConditionsAreMetWithEvent(Event e)
        {
            return ChallengesManager.Instance.GetCompletedChallengesCount() >= 120;
        }
    }
}
