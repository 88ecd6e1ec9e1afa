/*
 * Holds a changeable float setting together with its default, which Reset restores.
 */
namespace Gameplay.Settings
{
    internal class FloatGameSetting : GameSetting
    {
        public float Value;
        private readonly float _defaultValue;

        internal FloatGameSetting(float defaultValue)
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
