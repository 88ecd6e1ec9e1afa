/*
 * Checked on each challenge completion; unlocks once at least 30 challenges are completed,
 * whichever challenge fired the event.
 */
using Challenges;
using Events;

namespace Skins.PlayerSkins
{
    public class PlayerDonutSkin : EventSkin
    {
        public PlayerDonutSkin() : base(SkinType.Player, SkinId.Donut,
            ChallengeEvent.Complete)
        { }

        protected override bool UnlockConditionsAreMetWithEvent(Event e)
        {
            return ChallengesManager.Instance.GetCompletedChallengesCount() >= 30;
        }
    }
}
