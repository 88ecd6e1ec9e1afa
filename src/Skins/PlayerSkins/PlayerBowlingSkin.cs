/*
 * Checked on each challenge completion; unlocks once at least 60 challenges are completed,
 * whichever challenge fired the event.
 */
using Challenges;
using Events;

namespace Skins.PlayerSkins
{
    public class PlayerBowlingSkin : EventSkin
    {
        public PlayerBowlingSkin() : base(SkinType.Player, SkinId.Bowling,
            ChallengeEvent.Complete)
        { }

        protected override bool UnlockConditionsAreMetWithEvent(Event e)
        {
            return ChallengesManager.Instance.GetCompletedChallengesCount() >= 60;
        }
    }
}
