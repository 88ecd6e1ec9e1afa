// Stand-in for PaperPlaneTools' rate box: it counts sessions, checks its conditions for real
// (sessions, custom events, delays after install and launch, postpone cooldown, rated or rejected
// before) and hands an alert with rate, postpone and reject handlers to its adapter. The phone it
// stands for has no network, so a box that requires a connection never shows.
using System;
using UnityEngine;

namespace PaperPlaneTools
{
    public class RateBoxConditions
    {
        public int MinSessionCount;
        public int MinCustomEventsCount;
        public int DelayAfterInstallInSeconds;
        public int DelayAfterLaunchInSeconds;
        public int PostponeCooldownInSeconds;
        public bool RequireInternetConnection;
    }

    public class RateBoxTextSettings
    {
        public string Title;
        public string RateButtonTitle;
        public string RejectButtonTitle;
        public string PostponeButtonTitle;
    }

    public class RateBoxSettings
    {
        public bool UseIOSReview;
    }

    public class AlertButton
    {
        public Action Handler;
    }

    public class Alert
    {
        public AlertButton PositiveButton;
        public AlertButton NeutralButton;
        public AlertButton NegativeButton;
    }

    public interface IAlertPlatformAdapter
    {
        void Show(Alert alert);
    }

    public class RateBox
    {
        private const string SessionsKey = "RateBox.SessionCount";
        /// <summary>
        /// This stub never raises the count kept under this key, while the library's RateBox has a
        /// call to increment its custom counter, so here a MinCustomEventsCount above zero keeps
        /// the box from ever showing.
        /// </summary>
        private const string CustomEventsKey = "RateBox.CustomEventCount";
        private const string InstallKey = "RateBox.InstallTime";
        private const string PostponeKey = "RateBox.PostponeTime";
        private const string RatedKey = "RateBox.Rated";
        private const string RejectedKey = "RateBox.Rejected";

        private static RateBox _instance;

        private string _rateUrl;
        private RateBoxConditions _conditions;
        private RateBoxTextSettings _texts;
        private long _launchTime;

        public static RateBox Instance { get { return _instance ?? (_instance = new RateBox()); } }

        public IAlertPlatformAdapter AlertAdapter { get; set; }

        internal static void Reset() { _instance = null; }

        private static long Now { get { return DateTimeOffset.UtcNow.ToUnixTimeSeconds(); } }

        /// <summary>
        /// The store page of this platform, an Android phone.
        /// </summary>
        public static string GetStoreUrl(string appStoreAppId, string playStoreAppId)
        {
            return "market://details?id=" + playStoreAppId;
        }

        /// <summary>
        /// Called once per launch: counts the session and notes the install and launch times.
        /// </summary>
        public void Init(string rateUrl, RateBoxConditions conditions, RateBoxTextSettings texts, RateBoxSettings settings)
        {
            _rateUrl = rateUrl;
            _conditions = conditions;
            _texts = texts;
            _launchTime = Now;
            PlayerPrefs.SetInt(SessionsKey, PlayerPrefs.GetInt(SessionsKey, 0) + 1);
            if (PlayerPrefs.GetString(InstallKey, string.Empty) == string.Empty)
            {
                PlayerPrefs.SetString(InstallKey, Now.ToString());
            }
        }

        public void Show()
        {
            if (_conditions == null)
            {
                Debug.Log("RateBox is not initialized yet.");
                return;
            }
            if (!ConditionsHold()) return;

            Debug.Log("RateBox: " + _texts.Title);
            AlertAdapter.Show(new Alert
            {
                PositiveButton = new AlertButton { Handler = Rate },
                NeutralButton = new AlertButton { Handler = () => PlayerPrefs.SetString(PostponeKey, Now.ToString()) },
                NegativeButton = new AlertButton { Handler = () => PlayerPrefs.SetInt(RejectedKey, 1) }
            });
        }

        private void Rate()
        {
            PlayerPrefs.SetInt(RatedKey, 1);
            Application.OpenURL(_rateUrl);
        }

        private bool ConditionsHold()
        {
            long now = Now;
            return PlayerPrefs.GetInt(RatedKey, 0) == 0
                && PlayerPrefs.GetInt(RejectedKey, 0) == 0
                && PlayerPrefs.GetInt(SessionsKey, 0) >= _conditions.MinSessionCount
                && PlayerPrefs.GetInt(CustomEventsKey, 0) >= _conditions.MinCustomEventsCount
                && now - long.Parse(PlayerPrefs.GetString(InstallKey, now.ToString())) >= _conditions.DelayAfterInstallInSeconds
                && now - _launchTime >= _conditions.DelayAfterLaunchInSeconds
                && now - long.Parse(PlayerPrefs.GetString(PostponeKey, "0")) >= _conditions.PostponeCooldownInSeconds
                && !_conditions.RequireInternetConnection;
        }
    }
}
