/*
 * Toggles a fan of sub-buttons out of and back into this button in one DOTween sequence, animating
 * the icon's rotation, its drop shadow and each sub-button's position and opacity. Awake caches
 * the shadow's length and starting angle and collapses the sub-buttons instantly. OnTriggered then
 * alternates between Expand and Shrink according to _isExpanded. Each toggle kills a sequence that
 * is still playing and builds a new one from the current values, so a tap mid-animation turns back
 * from wherever things stand. The shadow angle is animated as a float through a getter and setter
 * pair.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    public class SettingsButton : MonoBehaviour
    {
        [SerializeField]
        private Image _icon = null;

        [SerializeField]
        private GameObject[] _subButtons = null;

        /// <summary>
        /// Read by index alongside _subButtons, so it needs at least as many entries. Expand adds
        /// 150 to each value before moving the sub-button there.
        /// </summary>
        [SerializeField]
        private float[] _subButtonsExpandedYPositions = null;

        [SerializeField]
        private float _shrinkDuration = 0;

        [SerializeField]
        private float _expandDuration = 0;

        [SerializeField]
        private float _iconAnimationRotation = 0;

        private bool _isExpanded;

        /// <summary>
        /// The last sequence built by Expand or Shrink; null until the first toggle.
        /// </summary>
        private Sequence _currentAnimationSequence;

        private Shadow _iconShadow;
        private float _iconShadowDistance;
        private float _iconShadowDefaultAngle;
        /// <summary>
        /// The angle last set, kept unwrapped so a shrink turns back the way the expand went.
        /// </summary>
        private float _iconShadowAngle;

    	private void Awake()
        {
            _isExpanded = false;
            _iconShadow = _icon.GetComponent<Shadow>();
            // Length of the shadow offset. SetIconShadowRotation reapplies it, so only the
            // offset's direction changes.
            _iconShadowDistance = _iconShadow.effectDistance.magnitude;
            // Atan2 gives radians; for example, an offset of (1, -1) gives about -0.785. Every
            // angle tweened below is in radians.
            _iconShadowDefaultAngle = Mathf.Atan2(_iconShadow.effectDistance.y, _iconShadow.effectDistance.x);
            _iconShadowAngle = _iconShadowDefaultAngle;

            PrepareFirstExpansion();
        }

        private void PrepareFirstExpansion()
        {
            for (int i = 0; i < _subButtons.Length; ++i)
            {
                // Zero-duration tweens put each sub-button at this button's own local y and make
                // it fully transparent. Turning raycastTarget off keeps it from catching clicks
                // while hidden.
                _subButtons[i].transform.DOLocalMoveY(transform.localPosition.y, 0);
                _subButtons[i].GetComponent<Button>().targetGraphic.DOFade(0, 0);
                _subButtons[i].GetComponent<Image>().raycastTarget = false;
            }
        }

        public void OnTriggered()
        {
            if (_isExpanded)
            {
                Shrink(_shrinkDuration);
            }
            else
            {
                Expand(_expandDuration);
            }
        }

        private void Expand(float duration)
        {
            // Kills the other direction's sequence if it is still playing, so two sequences never
            // drive the same properties.
            KillCurrentAnimations();

            _isExpanded = true;

            _currentAnimationSequence = DOTween.Sequence();

            // Append places the icon rotation first, and every later Join starts with it, so all
            // tweens in the sequence run together over the same duration.
            _currentAnimationSequence.Append(
                _icon.transform.DOLocalRotate(new Vector3(
                    _icon.transform.localRotation.eulerAngles.x,
                    _icon.transform.localRotation.eulerAngles.y,
                    _iconAnimationRotation),
                    duration
                )
            );

            // The shadow angle turns opposite to the icon. With a default of -0.785 rad and a 45
            // degree icon rotation, the target is about -1.571 rad.
            _currentAnimationSequence.Join(
                DOTween.To(
                    GetIconShadowRotation,
                    SetIconShadowRotation,
                    _iconShadowDefaultAngle - _iconAnimationRotation * Mathf.Deg2Rad,
                    duration
                )
            );

            for (int i = 0; i < _subButtons.Length; ++i)
            {
                _currentAnimationSequence.Join(
                    _subButtons[i].GetComponent<RectTransform>().DOLocalMoveY(
                        _subButtonsExpandedYPositions[i] + 150,
                        duration
                    )
                );

                _currentAnimationSequence.Join(
                    _subButtons[i].GetComponent<Button>().targetGraphic.DOFade(
                        1,
                        duration
                    )
                );

                // Clicks are enabled as soon as the expansion begins, not when the fade finishes.
                _subButtons[i].GetComponent<Image>().raycastTarget = true;
            }

            _currentAnimationSequence.Play();
        }

        private void Shrink(float duration)
        {
            KillCurrentAnimations();

            _isExpanded = false;

            _currentAnimationSequence = DOTween.Sequence();
            
            // Rotates the icon back to zero around z, keeping its current x and y angles.
            _currentAnimationSequence.Append(
                _icon.transform.DOLocalRotate(new Vector3(
                    _icon.transform.localRotation.eulerAngles.x,
                    _icon.transform.localRotation.eulerAngles.y,
                    0),
                    duration
                )
            );

            _currentAnimationSequence.Join(
                DOTween.To(
                    GetIconShadowRotation,
                    SetIconShadowRotation,
                    _iconShadowDefaultAngle,
                    duration
                )
            );

            for (int i = 0; i < _subButtons.Length; ++i)
            {
                // Sub-buttons return to this button's own local y, where PrepareFirstExpansion
                // first placed them.
                _currentAnimationSequence.Join(
                    _subButtons[i].GetComponent<RectTransform>().DOLocalMoveY(
                        transform.localPosition.y,
                        duration
                    )
                );

                _currentAnimationSequence.Join(
                    _subButtons[i].GetComponent<Button>().targetGraphic.DOFade(
                        0,
                        duration
                    )
                );

                // Clicks are disabled at once, before the fade-out completes.
                _subButtons[i].GetComponent<Image>().raycastTarget = false;
            }

            _currentAnimationSequence.Play();
        }

        private void KillCurrentAnimations()
        {
            // A finished or never-built sequence is left alone. Only one still playing is killed,
            // and its tweened values stay where they stopped.
            if (_currentAnimationSequence != null &&
                _currentAnimationSequence.IsPlaying())
            {
                _currentAnimationSequence.Kill();
            }
        }

        private float GetIconShadowRotation()
        {
            return _iconShadowAngle;
        }

        private void SetIconShadowRotation(float r)
        {
            _iconShadowAngle = r;
            // Rebuilds the offset from the angle as a unit vector scaled by the cached length; for
            // example, angle 0 and length 2 give (2, 0).
            Vector2 effectDistance = new Vector2(Mathf.Cos(r), Mathf.Sin(r));
            effectDistance.Normalize();
            effectDistance *= _iconShadowDistance;

            _iconShadow.effectDistance = effectDistance;
        }
    }
}
