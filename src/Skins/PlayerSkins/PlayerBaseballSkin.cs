/*
 * Checked on each challenge completion; unlocks once at least 80 challenges are completed,
 * whichever challenge fired the event.
 */
using Challenges;
using Events;

namespace Skins.PlayerSkins
{
    public class PlayerBaseballSkin : EventSkin
    {
        public PlayerBaseballSkin() : base(SkinType.Player, SkinId.Baseball,
            ChallengeEvent.Complete)
        { }

        protected override bool UnlockConditionsAreMetWithEvent(Event e)
        {
            return ChallengesManager.Instance.GetCompletedChallengesCount() >= 80;
        }
    }
}
