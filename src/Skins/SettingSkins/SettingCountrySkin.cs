/*
 * Setting skin that unlocks once the total games played stat reaches 300.
 */
using Events;
using Stats;

namespace Skins.SettingSkins {
    public class SettingCountrySkin : StatSkin {

        public SettingCountrySkin() : base(SkinType.Setting, SkinId.Country, StatsManager.TotalGamesStatKey, 300) {}
    }
}
