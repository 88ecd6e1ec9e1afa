/*
 * Setting skin that unlocks once the best consecutive-days-played stat reaches 7.
 */
using Events;
using Stats;

namespace Skins.SettingSkins {
    public class SettingCandySkin : StatSkin {

        public SettingCandySkin() : base(SkinType.Setting, SkinId.Candy, StatsManager.BestConsecutiveDaysPlayedStatKey, 7) {}
    }
}
