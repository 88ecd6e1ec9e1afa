namespace Gameplay
{
    /// <summary>
    /// Names each terrain piece; Terrains keeps one pool per id and the courses list their pieces
    /// by it.
    /// </summary>
    public enum TerrainId
    {
        StartTerrain,
        StartFlatTerrain,
        SmallJump,
        MediumJump,
        SmallWoops,
        UJump,
        StepUp,
        BigStepUp,
        CamelBack,
        SmallHole,
        MediumHole,
        RingLow,
        RingMedium,
        FinishLine
    }
}
