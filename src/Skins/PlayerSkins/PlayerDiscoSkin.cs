/*
 * Checked on each challenge completion; unlocks once at least 100 challenges are completed,
 * whichever challenge fired the event.
 */
using Challenges;
using Events;

namespace Skins.PlayerSkins
{
    public class PlayerDiscoSkin : EventSkin
    {
        public PlayerDiscoSkin() : base(SkinType.Player, SkinId.Disco,
            ChallengeEvent.Complete)
        { }

        protected override bool UnlockConditionsAreMetWithEvent(Event e)
        {
            return ChallengesManager.Instance.GetCompletedChallengesCount() >= 100;
        }
    }
}
