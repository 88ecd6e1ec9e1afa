/*
 * Checked on each challenge completion; unlocks once at least 140 challenges are completed,
 * whichever challenge fired the event.
 */
using Challenges;
using Events;

namespace Skins.PlayerSkins
{
    public class PlayerEyeSkin : EventSkin
    {
        public PlayerEyeSkin() : base(SkinType.Player, SkinId.Eye,
            ChallengeEvent.Complete)
        { }

        protected override bool UnlockConditionsAreMetWithEvent(Event e)
        {
            return ChallengesManager.Instance.GetCompletedChallengesCount() >= 140;
        }
    }
}
