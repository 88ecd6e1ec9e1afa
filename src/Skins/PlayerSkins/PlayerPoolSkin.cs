/*
 * Checked on each challenge completion; unlocks once at least 40 challenges are completed,
 * whichever challenge fired the event.
 */
using Challenges;
using Events;

namespace Skins.PlayerSkins
{
    public class PlayerPoolSkin : EventSkin
    {
        public PlayerPoolSkin() : base(SkinType.Player, SkinId.Pool,
            ChallengeEvent.Complete)
        { }

        protected override bool UnlockConditionsAreMetWithEvent(Event e)
        {
            return ChallengesManager.Instance.GetCompletedChallengesCount() >= 40;
        }
    }
}
