namespace Skins
{
    /// <summary>
    /// Member names are part of the PlayerPrefs keys of every skin, so they must not be renamed.
    /// </summary>
    public enum SkinType
    {
        Player,
        Ground,
        Setting
    }
}
