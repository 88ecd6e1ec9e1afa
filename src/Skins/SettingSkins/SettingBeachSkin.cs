/*
 * Setting skin that unlocks once the best single-game score stat reaches 10.
 */
using Events;
using Stats;

namespace Skins.SettingSkins {
    public class SettingBeachSkin : StatSkin {

        public SettingBeachSkin() : base(SkinType.Setting, SkinId.Beach, StatsManager.BestScoreInOneGameStatKey, 10) {}
    }
}
