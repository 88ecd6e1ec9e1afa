/*
 * Carries a challenge id alongside one of these type strings. ChallengesManager listens for
 * Canceled, Exit, FinishLineReached and ForceDisplayPreviousChallenge, and it dispatches Complete
 * and Failed.
 */
namespace Events
{
    public class ChallengeEvent : Event
    {
        public const string Canceled = "ChallengeEvent.Canceled";
        public const string Started = "ChallengeEvent.Started";
        public const string Failed = "ChallengeEvent.Failed";
        public const string FinishLineReached = "ChallengeEvent.FinishLineReached";
        public const string Complete = "ChallengeEvent.Complete";
        public const string Exit = "ChallengeEvent.Exit";
        public const string ForceDisplayPreviousChallenge = "ChallengeEvent.ForceDisplayPreviousChallenge";


        public ChallengeEvent(string type, int id) : base(type)
        {
            Id = id;
        }

        public int Id { get; private set; }
    }
}
