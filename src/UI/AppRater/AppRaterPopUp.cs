/*
 * Acts as the custom rating dialog for the AppRater helper: Show stores the alert's three button
 * handlers and activates the panel, and the star group later reports a rating through
 * OnRateButtonTriggered. Low ratings run the negative handler and open a mail link, and high ones
 * run the positive handler. Every button path ends in Dismiss, which runs the dismiss callback and
 * hides the panel.
 */
using UnityEngine;
using System;
using PaperPlaneTools;

namespace UI.AppRater
{
    public class AppRaterPopUp : MonoBehaviour, IAlertPlatformAdapter
    {
        /// <summary>
        /// Lowest rating that reaches the positive handler; with 4, a rating of 3 takes the mail
        /// path and 4 or 5 the positive one.
        /// </summary>
        [SerializeField]
        private int _minRateForStore;
        private Action _rateCallback;
        private Action _cancelCallback;
        private Action _stopPromptingCallback;
        private Action _onDismiss;
      
        private void Awake()
        {
            // Starts hidden until Show is called.
            gameObject.SetActive(false);
            
            Debug.Log("Setting Android's AppRater trick");
            Misc.AppRater.Instance.SetCustomAlert(this);
        }

        public void OnCancelButtonTriggered()
        {
            Debug.Log("User cancelled rate pop up.");

            if (_cancelCallback != null)
            {
                _cancelCallback();
            }

            Dismiss();
        }

        public void OnRateButtonTriggered(int rating)
        {
            Debug.Log("User wants to rate " + rating);

            if (rating < _minRateForStore)
            {
                if (_stopPromptingCallback != null)
                {
                    _stopPromptingCallback();
                }

                Debug.Log("Sending user to support ...");
                Application.OpenURL("mailto:support@studio.example?subject=Dune%20Issue&body=Tell%20us%20what%20you%20didn't%20like%20:%20");
            }
            else
            {
                Debug.Log("Sending user to the store ...");

                if (_rateCallback != null)
                {
                    _rateCallback();
                }
            }

            Dismiss();
        }

        public void SetOnDismiss(Action action)
        {
            _onDismiss = action;
        }

        public void Show(Alert alert)
        {
            Debug.Log("Showing rate pop up.");
            gameObject.SetActive(true);

            // Positive maps to rating, neutral to cancel and negative to stop prompting; each may
            // be null and is checked before use.
            _rateCallback = alert.PositiveButton.Handler;
            _cancelCallback = alert.NeutralButton.Handler;
            _stopPromptingCallback = alert.NegativeButton.Handler;
        }

        public void Dismiss()
        {
            Debug.Log("Dismissing rate pop up.");
            if (_onDismiss != null)
            {
                _onDismiss();
            }

            gameObject.SetActive(false);
        }

        public void HandleEvent(string eventName, string value)
        {
            Debug.Log("Native event : " + eventName + " -> " + value);
        }
    }
}
