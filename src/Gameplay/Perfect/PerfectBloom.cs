/*
 * Drives the bloom intensity of a shared post-processing profile around the max perfect state.
 * Awake forces the intensity to 1, and Start fades it to 0. ENTER_MAX flashes to the enter value,
 * tweens down to the minimum and then lets Update follow the player's height each frame. EXIT_MAX
 * stops that tracking, flashes to the exit value and fades back to 0.
 */
using DG.Tweening;
using Events;
using Gameplay.Player;
using UnityEngine;
using UnityEngine.PostProcessing;
using Event = Events.Event;

namespace Gameplay.Perfect
{
	public class PerfectBloom : MonoBehaviour
	{
		[SerializeField]
		private PostProcessingProfile _ppProfile;

		[SerializeField]
		private float _minBloomIntensity;

		[SerializeField]
		private float _maxBloomIntensity;

		[SerializeField]
		private float _minBloomY;

		[SerializeField]
		private float _maxBloomY;

		[SerializeField]
		private float _enterBloomIntensity;

		[SerializeField]
		private float _exitBloomIntensity;


		private Transform _playerTransform;
		/// <summary>
		/// True only between the end of the enter tween and the next exit; while it is true, Update
		/// overwrites the intensity every frame.
		/// </summary>
		private bool _updateBloom;
		private BloomModel.Settings _bloomSettings;


		private void Awake()
		{
			_playerTransform = FindObjectOfType<PlayerController>().transform;
			_updateBloom = false;
			SetBloomIntensity(1);


                       GameEvents.AddListener(PerfectEvent.ENTER_MAX, EnterPerfect);
                       GameEvents.AddListener(PerfectEvent.EXIT_MAX, ExitPerfect);
		}

		private void Start()
		{
			DOTween.To(GetBloomIntensity, SetBloomIntensity, 0, .3f).SetEase(Ease.OutCirc);
		}

              private void EnterPerfect (Event e)
              {
                      SetBloomIntensity(_enterBloomIntensity);

                      // Tagged with this component as id so ExitPerfect can kill it before the
                      // callback turns tracking on.
                      DOTween.Sequence()
                      .Append(DOTween.To(GetBloomIntensity, SetBloomIntensity, _minBloomIntensity, .3f).SetEase(Ease.OutCirc))
                      .AppendCallback(()=>{ _updateBloom = true; })
                      .SetId(this);
		}

                private void ExitPerfect(Event e)
		{
			// Stops Update and an enter flash still running first, so neither can overwrite the
			// exit flash.
			DOTween.Kill(this);
			_updateBloom = false;
			SetBloomIntensity(_exitBloomIntensity);
			DOTween.To(GetBloomIntensity, SetBloomIntensity, 0, .25f).SetEase(Ease.OutCirc);
		}

		private void Update()
		{
			if (!_updateBloom) return;

			// Maps height to the range 0 to 1. With min Y 0, max Y 10 and intensities 1 to 3, a
			// player at y 5 gives an intensity of 2.
			var ratio = Mathf.Clamp((_playerTransform.position.y - _minBloomY) / (_maxBloomY - _minBloomY), 0, 1);
			SetBloomIntensity(_minBloomIntensity + ratio * (_maxBloomIntensity - _minBloomIntensity));
		}


		private void SetBloomIntensity(float value)
		{
			// The settings are copied, changed and assigned back, because editing the copy alone
			// would not reach the profile.
			_bloomSettings = _ppProfile.bloom.settings;
			_bloomSettings.bloom.intensity = value;
			_ppProfile.bloom.settings = _bloomSettings;
		}


		private float GetBloomIntensity()
		{
			return _ppProfile.bloom.settings.bloom.intensity;
		}


               private void OnDestroy()
               {
                  GameEvents.RemoveListener(PerfectEvent.ENTER_MAX, EnterPerfect);
                  GameEvents.RemoveListener(PerfectEvent.EXIT_MAX, ExitPerfect);
		}
	}
}
