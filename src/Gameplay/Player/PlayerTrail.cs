/*
 * Fades the trail's start alpha over 0.25 s with DOTween. It fades to the inactive value whenever
 * no finger is down, and to the active value when the first finger is not over the GUI. A finger
 * over the GUI leaves the alpha where it is.
 */
using DG.Tweening;
using Lean.Touch;
using UnityEngine;

namespace Gameplay.Player
{
    public class PlayerTrail : MonoBehaviour
    {
        [SerializeField] private float _trailActiveAlpha;
        [SerializeField] private float _trailInactiveAlpha;

        private TrailRenderer _trail;

        private Color _trailColor;

        private void Awake()
        {
            _trail = GetComponent<TrailRenderer>();
            _trailColor = _trail.startColor;
        }

        private void Update()
        {
            if (LeanTouch.Fingers.Count == 0)
            {
                HideTrail();
                return;
            }

            if (!LeanTouch.Fingers[0].IsOverGui)
            {
                ShowTrail();
            }
        }

        private void HideTrail()
        {
            // No new tween is started once the alpha already equals the target exactly.
            if (GetTrailAlpha().Equals(_trailInactiveAlpha))
            {
                return;
            }

            DOTween.To(GetTrailAlpha, SetTrailAlpha, _trailInactiveAlpha, 0.25f);
        }

        private void ShowTrail()
        {
            if (GetTrailAlpha().Equals(_trailActiveAlpha))
            {
                return;
            }

            DOTween.To(GetTrailAlpha, SetTrailAlpha, _trailActiveAlpha, 0.25f);
        }
        
        private float GetTrailAlpha()
        {
            return _trail.startColor.a;
        }
        
        /// <summary>
        /// Only alpha is written; red, green and blue always come from the start color read in
        /// Awake.
        /// </summary>
        private void SetTrailAlpha(float alpha)
        {
            _trailColor.a = alpha;
            _trail.startColor = _trailColor;
        }
    }
}
