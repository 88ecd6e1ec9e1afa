/*
 * Player skin tied to the challenge-complete event; its unlock check passes once ten or more
 * challenges are completed.
 */
namespace Skins.PlayerSkins {
    public class PlayerWinkSkin : EventSkin {

        public PlayerWinkSkin() : base(SkinType.Player, SkinId.Wink, Events.ChallengeEvent.Complete) {}

        protected override bool UnlockConditionsAreMetWithEvent(Events.Event e) {
            return Challenges.ChallengesManager.Instance.GetCompletedChallengesCount() >= 10;
        }
    }
}
