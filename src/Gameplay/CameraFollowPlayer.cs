/*
 * Positions an orthographic camera relative to a player transform in every LateUpdate, following
 * on X and/or Y and widening the view when the player climbs above a height threshold. Awake fixes
 * the offsets and the leftmost X from the scene layout. Game events pause the camera on death,
 * challenge end and menu open, and resume it on revive or menu close. Pause disables the
 * component, and Resume tweens back to the follow position before re-enabling it, so LateUpdate
 * writes nothing while paused.
 */
using Events;
using UnityEngine;
using DG.Tweening;

namespace Gameplay
{
    public class CameraFollowPlayer : MonoBehaviour
    {
        [SerializeField] private Transform _player;
        [SerializeField] private bool _followX;
        [SerializeField] private bool _followY;
        [SerializeField] private float _minYForDezoom;
        [SerializeField] private float _dezoomFactor;
        [SerializeField] private float _dezoomPositionCompensationFactor;
        
        private float _offsetX;
        private float _offsetY;
        private float _minX;
        private Vector3 _position;
        private Camera _camera;
        private float _defaultSize;
        
        private void Awake()
        {
            _camera = GetComponent<Camera>();
            _defaultSize = _camera.orthographicSize;
            // Shifts the camera so the view's left edge sits where it would on a 16:9 screen.
            // orthographicSize is half the height, so the half-width is the size times width over
            // height. With size 5 on a 4:3 screen, 8.89 minus 6.67 moves the camera 2.22 to the
            // left.
            transform.position = new Vector3(
                transform.position.x - ((_defaultSize / 9f * 16f) - _defaultSize / Screen.height * Screen.width),
                transform.position.y,
                transform.position.z
            );
            
            // The offsets and _minX are taken after the aspect shift, so following keeps that
            // left-edge alignment.
            _offsetX = transform.position.x - _player.position.x;
            _offsetY = transform.position.y - _player.position.y;
            _position = transform.position;
            _minX = transform.position.x;

            Events.GameEvents.AddListener(DeathEvent.TYPE, OnPlayerDeath);
            Events.GameEvents.AddListener(Events.ReviveEvent.TYPE, OnPlayerRevive);
            Events.GameEvents.AddListener(ChallengeEvent.Failed, OnChallengeEnded);
            Events.GameEvents.AddListener(ChallengeEvent.FinishLineReached, OnChallengeEnded);
            Events.GameEvents.AddListener(MenuEvent.OPEN, OnSkinMenuOpened);
            Events.GameEvents.AddListener(MenuEvent.CLOSE, OnSkinMenuClosed);
        }

        private void LateUpdate()
        {
            // Pause and Resume toggle enabled.
            if (!enabled) return;

            // Clamping to _minX stops the camera from ever moving left of its start position.
            if (_followX) _position.x = Mathf.Max(_player.position.x + _offsetX, _minX);
            if (_followY) _position.y = _player.position.y + _offsetY;
            
            // _position holds the follow position without the dezoom. The dezoom shift below is
            // added on top each frame rather than accumulated.
            transform.position = _position;

            if (_player.position.y > _minYForDezoom)
            {
                // Example: with a factor of 0.1, a threshold of 10 and the player at y 30, the
                // size grows by 2. The camera then shifts 2 to the right and 2 times the
                // compensation factor up.
                var toAdd = _dezoomFactor * (_player.position.y - _minYForDezoom);
                _camera.orthographicSize = _defaultSize + toAdd;
                transform.position += new Vector3(
                    toAdd,
                    toAdd * _dezoomPositionCompensationFactor
                );
            }
            else
            {
                _camera.orthographicSize = _defaultSize;
            }
        }

        public void Pause()
        {
            enabled = false;
        }

        public void Resume(float resumeTime)
        {
            // The target uses the player's current position without the _minX clamp or the dezoom
            // shift. LateUpdate applies those again once the component is enabled.
            Vector3 positionToReach = new Vector3(
                _followX ? _player.position.x + _offsetX : transform.position.x,
                _followY ? _player.position.y + _offsetY : transform.position.y,
                transform.position.z);
            
            transform.DOMove(positionToReach, resumeTime)
                .OnComplete(() =>
                {
                    // Following restarts only when the tween finishes; until then LateUpdate does
                    // not run.
                    enabled = true;
                });
        }

        void OnPlayerDeath(Events.Event obj)
        {
            Pause();
            // The shake runs while the component is disabled, so the follow code does not
            // overwrite it.
            _camera.DOShakePosition(1f, 1f, 10, 90f, true);
        }

        void OnPlayerRevive(Events.Event e)
        {
            ReviveEvent reviveEvent = e as ReviveEvent;
            
            // The cast expects a ReviveEvent; any other event type gives null and the next line
            // throws.
            Resume(reviveEvent.ReviveAnimationDuration);
        }

        void OnChallengeEnded(Events.Event e)
        {
            Pause();
        }

        void OnSkinMenuOpened(Events.Event obj)
        {
            Pause();
        }

        void OnSkinMenuClosed(Events.Event obj)
        {
            // A zero duration makes the return to the follow position immediate.
            Resume(0f);
        }

        void OnDestroy()
        {
            // Unregisters each handler added in Awake, so the static event hub no longer calls
            // into this destroyed camera.
            Events.GameEvents.RemoveListener(DeathEvent.TYPE, OnPlayerDeath);
            Events.GameEvents.RemoveListener(Events.ReviveEvent.TYPE, OnPlayerRevive);
            Events.GameEvents.RemoveListener(ChallengeEvent.Failed, OnChallengeEnded);
            Events.GameEvents.RemoveListener(ChallengeEvent.FinishLineReached, OnChallengeEnded);
            Events.GameEvents.RemoveListener(MenuEvent.OPEN, OnSkinMenuOpened);
            Events.GameEvents.RemoveListener(MenuEvent.CLOSE, OnSkinMenuClosed);
        }
    }
}
