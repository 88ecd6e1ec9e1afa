/*
 * Unlocks when a game outside a challenge ends with a score of zero, read from the GameOverEvent.
 */
using Challenges;
using Events;

namespace Skins.PlayerSkins
{
    public class PlayerGhostSkin : EventSkin
    {
        public PlayerGhostSkin() : base(SkinType.Player, SkinId.Ghost, GameOverEvent.TYPE)
        {}

        protected override bool UnlockConditionsAreMetWithEvent(Event e)
        {
            return !ChallengesManager.IsInChallenge() && ((GameOverEvent) e).Score == 0;
        }
    }
}
