/*
 * Holds the challenge id used for lookups and the 1-based number shown in the cell, and hands the
 * owning list to the base data class.
 */
namespace UI.Challenges
{
    public class ChallengesListItemRendererData : ScrollListItemRendererData<ChallengesListItemRenderer, ChallengesListItemRendererData>
    {
        public int ChallengeId { get; private set; }
        public int ChallengeNumber { get; private set; }

        public ChallengesListItemRendererData(int challengeId, int challengeNumber, ChallengesList challengesList)
            : base (challengesList)
        {
            ChallengeId = challengeId;
            ChallengeNumber = challengeNumber;
        }
    }
}
