/*
 * Full-screen black overlay with a static instance. The static shown flag outlives the instance,
 * so an overlay created while the screen is black, as after a scene load started from FadeIn's
 * callback, fades out on Awake instead of starting hidden.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    public class FadeToBlack : MonoBehaviour
    {
        private static bool _isShown;
        private Image _image;

        public static FadeToBlack Instance { get; private set; }

        private void Awake()
        {
            Instance = this;
            _image = GetComponentInChildren<Image>();

            if (_isShown)
            {
                FadeOut();
            }
            else
            {
                gameObject.SetActive(false);
            }
        }

        public Tween FadeIn()
        {
            _isShown = true;
            gameObject.SetActive(true);
            // Alpha resets to zero so the 0.3 second fade-in always starts from clear.
            _image.color = new Color(0, 0, 0, 0);
            return _image.DOFade(1, 0.3f);
        }

        public Tween FadeOut()
        {
            _isShown = false;
            gameObject.SetActive(true);

            return _image.DOFade(0, 0.3f)
                .OnComplete(() =>
                {
                    gameObject.SetActive(false);
                });
        }
    }
}
