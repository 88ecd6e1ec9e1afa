/*
 * Keeps three fixed skin arrays (player, ground and setting), built in Awake with each type's
 * default at index 0, plus inspector-assigned asset arrays that are matched to skins by id. Awake
 * lets every skin try to unlock, then restores each type's selection from the first skin reporting
 * IsSelected, or falls back to the default. Within this class, only SelectSkin sets the
 * current-skin fields: it selects one skin, unselects the rest, stores it and dispatches a
 * SkinEvent. The query methods map Player and Ground to their own arrays and send any other type
 * to the setting arrays.
 */
using Lean.Localization;
using Skins.GroundSkins;
using Skins.PlayerSkins;
using Skins.SettingSkins;
using UnityEngine;

namespace Skins {
    public class SkinsManager : MonoBehaviour {
        /// <summary>
        /// Set in Awake, so it stays null until this component has woken; a later Awake on another
        /// instance overwrites it.
        /// </summary>
        public static SkinsManager Instance;

        /// <summary>
        /// Searched by GetSkinAssets on each entry's Id, so a skin with no entry here gets null
        /// assets.
        /// </summary>
        [SerializeField]
        private SkinAssets[] _playerSkinsAssets;

        [SerializeField]
        private SkinAssets[] _groundSkinsAssets;
        
        [SerializeField]
        private SkinAssets[] _settingSkinsAssets;
        
        /// <summary>
        /// Built in Awake; index 0 of each array is the type's default skin, which the Current
        /// properties return while nothing is selected.
        /// </summary>
        private BaseSkin[] _playerSkins;
        private BaseSkin[] _groundSkins;
        private BaseSkin[] _settingSkins;

        /// <summary>
        /// Only usable after Awake has built the arrays; returns the default at index 0 when no
        /// skin has been selected.
        /// </summary>
        public BaseSkin CurrentPlayerSkin {
            get { return _currentPlayerSkin == null ? _playerSkins[0] : _currentPlayerSkin; }
        }

        public BaseSkin CurrentGroundSkin {
            get { return _currentGroundSkin == null ? _groundSkins[0] : _currentGroundSkin; }
        }
        
        public BaseSkin CurrentSettingSkin {
            get { return _currentSettingSkin == null ? _settingSkins[0] : _currentSettingSkin; }
        }

        /// <summary>
        /// Set only by SelectSkin; null if SelectSkin was given an id not present in that type's
        /// array.
        /// </summary>
        private BaseSkin _currentPlayerSkin;
        private BaseSkin _currentGroundSkin;
        private BaseSkin _currentSettingSkin;

        private void Awake() {
            Instance = this;
            // Defaults are kept in locals so the fallback selections below can pass their ids.
            var defaultPlayerSkin = new PlayerDefaultSkin();
            var defaultGroundSkin = new GroundDefaultSkin();
            var defaultSettingSkin = new SettingDefaultSkin();

            //Initialize
            _playerSkins = new BaseSkin[] {
                defaultPlayerSkin,
                new PlayerFireballSkin(),
                new PlayerBasketballSkin(),
                new PlayerBeachSkin(),
                new PlayerTronSkin(),
                new PlayerBlackHoleSkin(),
                new PlayerUnicornSkin(),
                new PlayerLoveSkin(),
                new PlayerAngelSkin(),
                new PlayerDemonSkin(),
                new PlayerDiamondSkin(),
                new PlayerGhostSkin(),
                new PlayerAlienSkin(),
                new PlayerWinkSkin(),
                new PlayerGlassSkin(),
                new PlayerDonutSkin(),
                new PlayerPoolSkin(),
                new PlayerBowlingSkin(),
                new PlayerBaseballSkin(),
                new PlayerDiscoSkin(),
                new PlayerLavaSkin(),
                new PlayerEyeSkin(),
                new PlayerFootballSkin(),
                new PlayerSkullSkin(),
                new PlayerStarSkin(),
                new PlayerVinylSkin(),
                new PlayerFireballRedSkin(),
                new PlayerFireballGreenSkin(),
                new PlayerFireballPurpleSkin(),
                new PlayerLightningSkin()
            };
            _groundSkins = new BaseSkin[] {
                defaultGroundSkin,
                new GroundCountrySkin(),
                new GroundLavaSkin(),
                new GroundBeachSkin(),
                new GroundTronSkin(),
                new GroundSpaceSkin(),
                new GroundSnowSkin(),
                new GroundCandySkin()
            };
            _settingSkins = new BaseSkin[] {
                defaultSettingSkin,
                new SettingNightSkin(),
                new SettingCountrySkin(),
                new SettingLavaSkin(),
                new SettingBeachSkin(),
                new SettingTronSkin(),
                new SettingSpaceSkin(),
                new SettingSnowSkin(),
                new SettingCandySkin()
            };

            //Let all skins try to unlock themselves
            foreach (var skin in _playerSkins) {
                // Each skin re-checks its unlock conditions once at startup, for all three types,
                // before any selection is restored.
                skin.TryUnlock();
            }

            foreach (var skin in _groundSkins) {
                skin.TryUnlock();
            }

            foreach (var skin in _settingSkins) {
                skin.TryUnlock();
            }


            //Attempt to get current and unlocked skins
            foreach (var skin in _playerSkins) {
                // The first skin in array order that reports itself selected wins; break ends the
                // search, and SelectSkin unselects any later skin that also reported selected.
                if (skin.IsSelected()) {
                    SelectSkin(SkinType.Player, skin.Id);
                    break;
                }
            }
            //If not use default one
            if (_currentPlayerSkin == null) {
                // Reached when no player skin reports selected, making the default current and
                // marking it selected.
                SelectSkin(SkinType.Player, defaultPlayerSkin.Id);
            }

            foreach (var skin in _groundSkins) {
                if (skin.IsSelected()) {
                    SelectSkin(SkinType.Ground, skin.Id);
                    break;
                }
            }

            if (_currentGroundSkin == null) {
                // Same fallback for ground skins.
                SelectSkin(SkinType.Ground, defaultGroundSkin.Id);
            }
            
            foreach (var skin in _settingSkins) {
                if (skin.IsSelected()) {
                    SelectSkin(SkinType.Setting, skin.Id);
                    break;
                }
            }

            if (_currentSettingSkin == null) {
                // Same fallback for setting skins.
                SelectSkin(SkinType.Setting, defaultSettingSkin.Id);
            }
        }

        /// <summary>
        /// Walks the whole array, so the skin with a matching id is selected and every other is
        /// unselected; if no id matches, all are unselected, current becomes null (the Current
        /// property then returns index 0) and the event is still dispatched.
        /// </summary>
        public void SelectSkin(SkinType type, SkinId id) {
            BaseSkin[] skins = GetSkinsForType(type);
            BaseSkin selected = null;
            foreach (var skin in skins) {
                if (skin.Id == id) {
                    selected = skin;
                    skin.Select();
                } else {
                    skin.UnSelect();
                }
            }

            if (type == SkinType.Player) {
                _currentPlayerSkin = selected;
            } else if(type == SkinType.Ground) {
                _currentGroundSkin = selected;
            } else {
                _currentSettingSkin = selected;
            }

            // Dispatched on every call, including when the already-current skin is selected again.
            Events.GameEvents.DispatchEvent(new Events.SkinEvent(Events.SkinEvent.SELECTED, type, id));
        }

        /// <summary>
        /// Any type other than Player or Ground maps to the setting array; the live field array is
        /// returned, so changes to its elements affect this manager.
        /// </summary>
        public BaseSkin[] GetSkinsForType(SkinType skinType) {
            switch (skinType) {
                case SkinType.Player: return _playerSkins;
                case SkinType.Ground: return _groundSkins;
                default: return _settingSkins; 
            }
        }
        /// <summary>
        /// Counts skins that are unlocked and no longer flagged new; for example, 5 unlocked with 2
        /// still new gives 3.
        /// </summary>
        public int GetUsedSkinsCountForType(SkinType skinType) {
            var skins = GetSkinsForType(skinType);
            var count = 0;
            foreach (var skin in skins) {
                if (skin.IsUnlocked() && !skin.IsNew()) {
                    count++;
                }
            }

            return count;
        }
        /// <summary>
        /// Counts every unlocked skin, including ones still flagged new.
        /// </summary>
        public int GetUnlockedSkinsCountForType(SkinType skinType) {
            var skins = GetSkinsForType(skinType);
            var count = 0;
            foreach (var skin in skins) {
                if (skin.IsUnlocked()) {
                    count++;
                }
            }

            return count;
        }

        //Total number of skins for given type
        public int GetSkinsCountForType(SkinType skinType) {
            // Uses the same type mapping as GetSkinsForType; the arrays built in Awake give 30
            // player, 8 ground and 9 setting skins.
            switch (skinType) {
                case SkinType.Player: return _playerSkins.Length;
                case SkinType.Ground: return _groundSkins.Length;
                default: return _settingSkins.Length;
            }
        }

        /// <summary>
        /// Linear search by id; returns null when that type has no skin with the id.
        /// </summary>
        public BaseSkin GetSkin(SkinType skinType, SkinId skinId) {
            var skins = GetSkinsForType(skinType);
            foreach (var skin in skins) {
                if (skin.Id == skinId) return skin;
            }

            return null;
        }

        //Get the assets associated with the given skin
        public SkinAssets GetSkinAssets(SkinType skinType, SkinId skinId) {
            // Assets are matched by their Id field rather than array position, so asset order need
            // not follow skin order.
            SkinAssets[] skinsAssets;
            switch (skinType) {
                case SkinType.Player:
                    skinsAssets = _playerSkinsAssets;
                    break;
                case SkinType.Ground:
                    skinsAssets = _groundSkinsAssets;
                    break;
                default:
                    skinsAssets = _settingSkinsAssets;
                    break;
            }

            foreach (var skinAssets in skinsAssets) {
                if (skinAssets.Id == skinId) {
                    return skinAssets;
                }
            }

            return null;
        }

        /// <summary>
        /// Goes through the Current properties, so the default skin is returned while nothing is
        /// selected.
        /// </summary>
        public BaseSkin GetCurrentSkinForType(SkinType skinType) {
            switch (skinType) {
                case SkinType.Player: return CurrentPlayerSkin;
                case SkinType.Ground: return CurrentGroundSkin;
                default: return CurrentSettingSkin;
            }
        }
    }
}
