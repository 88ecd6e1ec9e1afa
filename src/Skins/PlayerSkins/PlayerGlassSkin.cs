/*
 * Checked on each challenge completion; unlocks once at least 20 challenges are completed,
 * whichever challenge fired the event.
 */
using Challenges;
using Events;

namespace Skins.PlayerSkins
{
    public class PlayerGlassSkin : EventSkin
    {
        public PlayerGlassSkin() : base(SkinType.Player, SkinId.Glass,
            ChallengeEvent.Complete)
        { }

        protected override bool UnlockConditionsAreMetWithEvent(Event e)
        {
            return ChallengesManager.Instance.GetCompletedChallengesCount() >= 20;
        }
    }
}
