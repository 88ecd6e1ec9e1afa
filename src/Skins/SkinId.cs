namespace Skins
{
    /// <summary>
    /// Member names are part of the PlayerPrefs keys of every skin, so they must not be renamed;
    /// Default must stay 0.
    /// </summary>
    public enum SkinId
    {
        Default = 0,
        Fireball,
        Basketball,
        Beach,
        Tron,
        Blackhole,
        Unicorn,
        Love,
        Angel,
        Demon,
        Diamond,
        Ghost,
        Alien,
        Wink,
        Glass,
        Donut,
        Pool,
        Bowling,
        Baseball,
        Disco,
        Lava,
        Eye,
        Football,
        Skull,
        Star,
        Vinyl,
        FireballRed,
        FireballGreen,
        FireballPurple,
        Lightning,
        Country,
        Space,
        Snow,
        Candy,
        Night
    }
}
