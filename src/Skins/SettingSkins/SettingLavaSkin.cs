/*
 * Setting skin that unlocks once the best jumps-in-one-game stat reaches 40.
 */
using Events;
using Stats;

namespace Skins.SettingSkins {
    public class SettingLavaSkin : StatSkin {

        public SettingLavaSkin() : base(SkinType.Setting, SkinId.Lava, StatsManager.BestJumpsInOneGameStatKey, 40) {}
    }
}
