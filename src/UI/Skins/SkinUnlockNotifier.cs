/*
 * Pops up a notification for each unlocked skin, except the filtered ids, and stacks the visible
 * ones newest-first. Each notification slides in from the right, stays for a set time, slides back
 * out, and is then removed and destroyed. The first notification shown fixes the top position and
 * row height that every later push-down uses.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

namespace UI.Skins
{
    public class SkinUnlockNotifier : MonoBehaviour
    {
        [SerializeField]
        private SkinUnlockNotification _skinUnlockNotificationPrefab = null;
        [SerializeField]
        private RectTransform _notificationContainer = null;

        [SerializeField]
        private float _fadeInDuration = 0;
        [SerializeField]
        private float _displayDuration = 0;
        [SerializeField]
        private float _fadeOutDuration = 0;

        private List<SkinUnlockNotification> _currentNotifications;

        private float _sizeY;
        /// <summary>
        /// NaN marks that no notification has been measured yet.
        /// </summary>
        private float _startY = float.NaN;

        private void Awake()
        {
            Events.GameEvents.AddListener(Events.SkinEvent.UNLOCKED, OnSkinUnlocked);
            _currentNotifications = new List<SkinUnlockNotification>();
        }

        private void OnSkinUnlocked(Events.Event e)
        {
            Events.SkinEvent evt = (Events.SkinEvent)e;

            // Default and Night never get a notice.
            if (evt.SkinId == global::Skins.SkinId.Default ||
                evt.SkinId == global::Skins.SkinId.Night)
            {
                return;
            }

            SkinUnlockNotification notificationInstance = Instantiate(_skinUnlockNotificationPrefab, _notificationContainer);
            notificationInstance.Init(evt.SkinType, evt.SkinId);

            ShowNotification(notificationInstance);
        }

        private void ShowNotification(SkinUnlockNotification notification)
        {
            RectTransform notificationRect = notification.GetComponent<RectTransform>();

            if (float.IsNaN(_startY))
            {
                _startY = notificationRect.localPosition.y;
                // Height is multiplied by the scale so that rows match their on-screen size.
                _sizeY = notificationRect.sizeDelta.y * notificationRect.localScale.y;
            }

            float middleX = notificationRect.localPosition.x;
            // The notification starts one width to the right of its laid-out x, then slides back
            // to that x.
            float endX = notificationRect.localPosition.x + notificationRect.sizeDelta.x;
            notificationRect.localPosition = new Vector2(endX, notificationRect.localPosition.y);

            // In order: slide in, hold, slide out, then remove. The sequence starts on its own
            // once created.
            DOTween.Sequence()
                .Append(notificationRect.DOLocalMoveX(middleX, _fadeInDuration))
                .AppendInterval(_displayDuration)
                .Append(notificationRect.DOLocalMoveX(endX, _fadeOutDuration))
                .AppendCallback(() =>
                {
                    RemoveNotification(notification);
                });

            // The newest notification goes to index 0, the top slot, and every older one moves to
            // the row matching its new index.
            _currentNotifications.Insert(0, notification);
            for (int i = 1; i < _currentNotifications.Count; i++)
            {
                PushDown(i);
            }
        }

        private void RemoveNotification(SkinUnlockNotification notification)
        {
            // Only this entry and its object are removed. The others stay put until the next
            // notification re-stacks them.
            _currentNotifications.Remove(notification);
            Destroy(notification.gameObject);
        }

        private void PushDown(int notificationIndex)
        {
            SkinUnlockNotification notification = _currentNotifications[notificationIndex];
            if (notification == null)
            {
                return;
            }

            RectTransform notificationRect = notification.GetComponent<RectTransform>();
            // Row n sits n rows below the start, with 7 extra units between rows. For example, a
            // start of 0 and a height of 100 put index 2 at -214.
            notificationRect.DOLocalMoveY(_startY - ((_sizeY + 7) * notificationIndex), _fadeInDuration);
        }

        private void OnDestroy()
        {
            Events.GameEvents.RemoveListener(Events.SkinEvent.UNLOCKED, OnSkinUnlocked);
        }
    }
}
