/*
 * Holds a changeable bool setting together with its default, which Reset restores.
 */
namespace Gameplay.Settings
{
    internal class BoolGameSetting : GameSetting
    {
        /// <summary>
        /// Public field that GameSettings.Set writes and GetBool reads.
        /// </summary>
        public bool Value;
        private readonly bool _defaultValue;

        internal BoolGameSetting(bool defaultValue)
        {
            _defaultValue = defaultValue;
            Value = defaultValue;
        }

        public override void Reset()
        {
            Value = _defaultValue;
        }
    }
}
