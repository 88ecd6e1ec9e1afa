/*
 * Setting skin that unlocks once the best huge-jumps-in-one-game stat reaches 3.
 */
using Events;
using Stats;

namespace Skins.SettingSkins {
    public class SettingSnowSkin : StatSkin {

        public SettingSnowSkin() : base(SkinType.Setting, SkinId.Snow, StatsManager.BestHugeJumpsInOneGameStatKey, 3) {}
    }
}
