/*
 * Sends the staying-still special event once when the configured delay passes with no finger on
 * screen. The countdown starts in Start and restarts when a menu closes. Any touch or a menu
 * opening cancels it until the next menu close.
 */
using Events;
using Lean.Touch;
using UnityEngine;
using Event = Events.Event;

namespace Gameplay.Player
{
    public class StayingStillAchievementMonitor : MonoBehaviour
    {
        [SerializeField] private int _delayInSeconds;

        private float _dispatchStayingStillAt;
        
        private void Start()
        {
            GameEvents.AddListener(MenuEvent.OPEN, OnMenuOpened);
            GameEvents.AddListener(MenuEvent.CLOSE, OnMenuClosed);
            
            StartCountdown();
        }

        private void StartCountdown()
        {
            _dispatchStayingStillAt = Time.time + _delayInSeconds;
        }

        private void StopCountdown()
        {
            // Update treats any deadline of 0 or below as no countdown running.
            _dispatchStayingStillAt = -1f;
        }

        private void Update()
        {
            if (_dispatchStayingStillAt <= 0)
            {
                return;
            }
            
            if (LeanTouch.Fingers.Count > 0)
            {
                StopCountdown();
                return;
            }

            // After firing, the countdown stays off until a menu closes again.
            if (Time.time >= _dispatchStayingStillAt)
            {
                GameEvents.DispatchEvent(new SpecialEvent(SpecialEvent.STAYING_STILL));
                StopCountdown();
            }
        }

        private void OnMenuClosed(Event obj)
        {
            StartCountdown();
        }

        private void OnMenuOpened(Event obj)
        {
            StopCountdown();
        }

        private void OnDestroy()
        {
            GameEvents.RemoveListener(MenuEvent.OPEN, OnMenuOpened);
            GameEvents.RemoveListener(MenuEvent.CLOSE, OnMenuClosed);
        }
    }
}
