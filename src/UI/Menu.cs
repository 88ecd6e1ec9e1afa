/*
 * Base for camera-positioned menus. Show deactivates every other active menu, dispatches a
 * menu-open event and moves the camera to this menu's height. Hide moves the camera back to the
 * height recorded at Awake and dispatches menu-close once the move ends. On game start, every menu
 * not shown destroys itself.
 */
using Events;
using DG.Tweening;
using UnityEngine;

namespace UI
{
    public class Menu : MonoBehaviour
    {
        [SerializeField]
        private float _transitionDuration;
        float _cameraStartY;
        bool _isShown;
     
        protected void Awake()
        {
            _cameraStartY = Camera.main.transform.position.y;
            GameEvents.AddListener(GameStartedEvent.TYPE, OnGameStarted);
        }

        public void Show()
        {
            Show(_transitionDuration);
        }

        public void Show(float transitionDuration)
        {
            HideOtherMenus();
            _isShown = true;
            GameEvents.DispatchEvent(new MenuEvent(MenuEvent.OPEN));
            Camera.main.transform.DOMoveY(transform.position.y, transitionDuration).SetEase(Ease.OutCubic);
        }

        public void Hide()
        {
            _isShown = false;

            // Hide leaves this object active; only the camera moves.
            DOTween.Sequence().Append(Camera.main.transform.DOMoveY(_cameraStartY, _transitionDuration).SetEase(Ease.OutCubic)).AppendCallback(() =>
            {
                GameEvents.DispatchEvent(new MenuEvent(MenuEvent.CLOSE));
            });
        }

        private void HideOtherMenus()
        {
            gameObject.SetActive(true);
            // FindObjectsOfType returns only active objects, so menus that are already inactive
            // are skipped.
            Menu[] menus = FindObjectsOfType<Menu>();

            foreach (Menu menu in menus)
            {
                if (menu != this)
                {
                    menu.gameObject.SetActive(false);
                }
            }
        }

        private void OnGameStarted(Events.Event obj)
        {
            if (_isShown)
            {
                return;
            }

            Destroy(gameObject);
        }

        protected void OnDestroy()
        {
            GameEvents.RemoveListener(GameStartedEvent.TYPE, OnGameStarted);
        }
    }
}
