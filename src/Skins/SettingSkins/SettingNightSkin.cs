/*
 * Setting skin that unlocks once the total games played stat reaches 2.
 */
using Events;
using Stats;

namespace Skins.SettingSkins {
    public class SettingNightSkin : StatSkin {

        public SettingNightSkin() : base(SkinType.Setting, SkinId.Night, StatsManager.TotalGamesStatKey, 2) {}
    }
}
