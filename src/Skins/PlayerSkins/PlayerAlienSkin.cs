/*
 * Unlocks when a game outside a challenge ends with a score of exactly 51, read from the
 * GameOverEvent.
 */
using Challenges;
using Events;

namespace Skins.PlayerSkins
{
    public class PlayerAlienSkin : EventSkin
    {
        public PlayerAlienSkin() : base(SkinType.Player, SkinId.Alien, GameOverEvent.TYPE)
        {}

        protected override bool UnlockConditionsAreMetWithEvent(Event e)
        {
            return !ChallengesManager.IsInChallenge() && ((GameOverEvent) e).Score == 51;
        }
    }
}
