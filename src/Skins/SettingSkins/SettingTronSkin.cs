/*
 * Setting skin that unlocks once the best perfects-in-one-game stat reaches 10.
 */
using Events;
using Stats;

namespace Skins.SettingSkins {
    public class SettingTronSkin : StatSkin {

        public SettingTronSkin() : base(SkinType.Setting, SkinId.Tron, StatsManager.BestPerfectsInOneGameStatKey, 10) {}
    }
}
