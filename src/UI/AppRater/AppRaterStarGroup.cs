/*
 * Lets the user pick a star rating by pressing and dragging across a hit zone. A press inside the
 * zone starts tracking, Update turns the pointer's horizontal position into a rating each frame,
 * and releasing inside the zone sends that rating to the pop-up; releasing outside drops it.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UI.AppRater
{
    public class AppRaterStarGroup : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        [SerializeField]
        private RectTransform _hitZone;
        [SerializeField]
        private Image[] _starImages;
        [SerializeField]
        private Sprite _starOffSprite;
        [SerializeField]
        private Sprite _starOnSprite;
        [SerializeField]
        private AppRaterPopUp _appRaterPopUp;
        private int _currentRating;
        private HorizontalLayoutGroup _layout;
        /// <summary>
        /// Pointer whose press started inside the hit zone; null when no press is being tracked.
        /// </summary>
        private PointerEventData _currentPointer;

        private void Awake()
        {
            // _currentRating starts at zero, so this call passes the equality check and lights
            // exactly one star.
            SetRating(1);
            _layout = GetComponent<HorizontalLayoutGroup>();
        }

        private void SetRating(int rating)
        {
            // Skips sprite writes when the rating is unchanged, which Update would otherwise do
            // every frame.
            if (_currentRating == rating)
            {
                return;
            }

            _currentRating = rating;

            for (int i = 0; i < _starImages.Length; i++)
            {
                _starImages[i].sprite = i < rating ? _starOnSprite : _starOffSprite;
            }
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            if (!HitTest(eventData))
            {
                return;
            }

            _currentPointer = eventData;
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            if (_currentPointer == null)
            {
                return;
            }

            if (HitTest(eventData))
            {
                _appRaterPopUp.OnRateButtonTriggered(_currentRating);
            }

            _currentPointer = null;
        }

        private bool HitTest(PointerEventData eventData)
        {
            return _hitZone.rect.Contains(_hitZone.InverseTransformPoint(Camera.main.ScreenToWorldPoint(eventData.position)));
        }

        private void Update()
        {
            if (_currentPointer == null)
            {
                return;
            }

            // Takes the offset from the zone's left edge minus the left padding, divides it by one
            // star's width, rounds up and clamps to 1..star count. Width 500, padding 25 each side
            // and five stars give 90 per star, so an offset of 200 yields ceil(175/90) = 2.
            SetRating(Mathf.Clamp(Mathf.CeilToInt((_hitZone.InverseTransformPoint(Camera.main.ScreenToWorldPoint(_currentPointer.position)).x - _hitZone.rect.x - _layout.padding.left) / ((_hitZone.rect.width - _layout.padding.left - _layout.padding.right) / _starImages.Length)), 1, _starImages.Length));
        }
    }
}
