/*
 * Setting skin that unlocks once the best high-jumps-in-one-game stat reaches 10.
 */
using Events;
using Stats;
using UnityEngine;

namespace Skins.SettingSkins {
    public class SettingSpaceSkin : StatSkin {

        public SettingSpaceSkin() : base(SkinType.Setting, SkinId.Space, StatsManager.BestHighJumpsInOneGameStatKey, 10) {}
    }
}
