/*
 * Configures the RateBox rating prompt once in Start from inspector values and localized phrases.
 * It exposes itself as a shared instance for callers that want to show the prompt or replace its
 * alert adapter. The texts are looked up once in Start, so a later language change does not update
 * them.
 */
using Lean.Localization;
using UnityEngine;
using PaperPlaneTools;

namespace Misc
{
    public class AppRater : MonoBehaviour
    {
        public static AppRater Instance { get; private set; }
        
        [SerializeField] private string _appstoreAppId;
        [SerializeField] private string _playstoreAppId;
        
        [SerializeField] private int _minSessionCount;
        [SerializeField] private int _minCustomEventsCount;
        [SerializeField] private int _delayAfterInstallInSeconds;
        [SerializeField] private int _delayAfterLaunchInSeconds;
        [SerializeField] private int _postponeCooldownInSeconds;
        [SerializeField] private bool _requireInternetConnection;
        
        [SerializeField] [LeanPhraseName] private string _titlePhraseName;
        [SerializeField] [LeanPhraseName] private string _rateButtonTitlePhraseName;
        [SerializeField] [LeanPhraseName] private string _postPoneButtonTitlePhraseName;

        private void Awake()
        {
            // Instance is set in Awake, so callers should use it from Start or later.
            Instance = this;
        }

        private void Start()
        {
            var rateBox = RateBox.Instance;

            string storeUrl = RateBox.GetStoreUrl(_appstoreAppId, _playstoreAppId);
            RateBoxConditions conditions = new RateBoxConditions
            {
                MinSessionCount = _minSessionCount,
                MinCustomEventsCount = _minCustomEventsCount,
                DelayAfterInstallInSeconds = _delayAfterInstallInSeconds,
                DelayAfterLaunchInSeconds = _delayAfterLaunchInSeconds,
                PostponeCooldownInSeconds = _postponeCooldownInSeconds,
                RequireInternetConnection = _requireInternetConnection,
            };

            RateBoxTextSettings texts = new RateBoxTextSettings
            {
                Title = LeanLocalization.GetTranslationText(_titlePhraseName),
                RateButtonTitle = LeanLocalization.GetTranslationText(_rateButtonTitlePhraseName),
                RejectButtonTitle = string.Empty,
                PostponeButtonTitle = LeanLocalization.GetTranslationText(_postPoneButtonTitlePhraseName),
            };
            
            RateBoxSettings rateBoxSettings = new RateBoxSettings
            {
                UseIOSReview = true
            };

            rateBox.Init(storeUrl, conditions, texts, rateBoxSettings);
        }

        /// <summary>
        /// Replaces the alert adapter on the shared RateBox instance.
        /// </summary>
        public void SetCustomAlert(IAlertPlatformAdapter customAlert)
        {
            RateBox.Instance.AlertAdapter = customAlert;
        }

        public void TryToShow()
        {
            // Whether a prompt actually appears is left to RateBox and the conditions passed to it
            // in Start.
            RateBox.Instance.Show();
        }
    }
}
