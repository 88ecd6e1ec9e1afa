/*
 * Keeps a process-wide table of tunable values keyed by Id, each a bool or float setting created
 * with its default. The getters and setters look up the entry and check its kind, and Reset
 * restores every default. Values live only in this static table, so a change reaches only code
 * that reads it afterwards; Scoring, for example, reads its values once in Awake.
 */
using System;
using System.Collections.Generic;

namespace Gameplay.Settings
{
    public static class GameSettings
    {
        [Serializable]
        public enum Id
        {
            ScoringLineMinY,
            ScoringLineMaxY,
            ScoringLineYIncrement,
            HighJumpLineY,
            HugeJumpLineY,
            UseClassicScoring,
            PerfectNeedsScoringJump,
            CameraMirrorX,
            CameraMirrorY,
            PlayerThrustPower,
            PlayerAttractPower,
            PlayerDeathMinMagnitude
        }

        /// <summary>
        /// Every Id in the enum has exactly one entry here. A new Id needs an entry as well, or
        /// GetSetting throws for it.
        /// </summary>
        private static Dictionary<Id, GameSetting> _settings = new Dictionary<Id, GameSetting>()
        {
            // Scoring
            { Id.ScoringLineMinY, new FloatGameSetting(4f) },
            { Id.ScoringLineMaxY, new FloatGameSetting(16f) },
            { Id.ScoringLineYIncrement, new FloatGameSetting(0.25f) },
            { Id.HighJumpLineY, new FloatGameSetting(32f) },
            { Id.HugeJumpLineY, new FloatGameSetting(64f) },
            { Id.UseClassicScoring, new BoolGameSetting(true) },
            { Id.PerfectNeedsScoringJump, new BoolGameSetting(true) },

            // Camera
            { Id.CameraMirrorX, new BoolGameSetting(false) },
            { Id.CameraMirrorY, new BoolGameSetting(false) },

            // Player Gravity
            { Id.PlayerThrustPower, new FloatGameSetting(45f) },
            { Id.PlayerAttractPower, new FloatGameSetting(60f) },
            { Id.PlayerDeathMinMagnitude, new FloatGameSetting(50f) }
        };

        public static void Reset()
        {
            // Reset changes only the Value fields, so enumerating the Keys while resetting does
            // not modify the dictionary.
            foreach (Id id in _settings.Keys)
                _settings[id].Reset();
        }

        public static void Set(Id id, float value)
        {
            GetSetting<FloatGameSetting>(id).Value = value;
        }

        public static void Set(Id id, bool value)
        {
            GetSetting<BoolGameSetting>(id).Value = value;
        }

        public static float GetFloat(Id id)
        {
            return GetSetting<FloatGameSetting>(id).Value;
        }

        public static bool GetBool(Id id)
        {
            return GetSetting<BoolGameSetting>(id).Value;
        }

        /// <summary>
        /// Throws when the Id has no entry or when its entry is of another kind. For example,
        /// GetFloat(Id.UseClassicScoring) fails because that entry is a BoolGameSetting.
        /// </summary>
        private static T GetSetting<T>(Id id) where T : GameSetting
        {
            if (!_settings.ContainsKey(id))
            {
                throw new Exception("No settings with ID " + id);
            }

            T setting = _settings[id] as T;
            if (setting == null)
                throw new Exception("Setting " + id + " is no " + typeof(T));

            return setting;
        }
    }
}
