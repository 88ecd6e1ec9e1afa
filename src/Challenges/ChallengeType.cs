namespace Challenges
{
    /// <summary>
    /// The value is folded into a course's id as its thousands, so the order must not change.
    /// </summary>
    public enum ChallengeType
    {
        Normal = 0,
        MirrorX = 1,
        MirrorY = 2,
        MirrorXY = 3
    }
}
