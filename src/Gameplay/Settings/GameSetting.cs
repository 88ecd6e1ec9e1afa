/*
 * Base type for the entries stored in GameSettings, each of which can return to its default
 * through Reset.
 */
namespace Gameplay.Settings
{
    internal abstract class GameSetting
    {
        public abstract void Reset();
    }
}
