/*
 * Shows its object, or only the renderers on this GameObject, while the max perfect state is on,
 * and hides it otherwise; this is the reverse of PerfectDisabled.
 */
using Events;
using UnityEngine;
using Event = Events.Event;

namespace Gameplay.Perfect
{
	public class PerfectEnabled : MonoBehaviour
	{
		[SerializeField]
		private bool _actOnRenderers;

		private void Awake()
		{
			GameEvents.AddListener(PerfectEvent.ENTER_MAX, EnterPerfect);
			GameEvents.AddListener(PerfectEvent.EXIT_MAX, ExitPerfect);

			// Requires a PerfectManager in the scene; the current state is applied immediately
			// with a null event.
			var manager = FindObjectOfType<PerfectManager>();
			if (manager.IsMaxPerfect())
			{
				EnterPerfect(null);
			}
			else
			{
				ExitPerfect(null);
			}
		}


		private void ExitPerfect(Event e)
		{
			if (_actOnRenderers)
			{
				var renderers = GetComponents<Renderer>();
				foreach (var renderer in renderers)
				{
					renderer.enabled = false;
				}
			}
			else
			{
				gameObject.SetActive(false);
			}
		}

		private void EnterPerfect(Event e)
		{
			if (_actOnRenderers)
			{
				var renderers = GetComponents<Renderer>();
				foreach (var renderer in renderers)
				{
					renderer.enabled = true;
				}
			}
			else
			{
				// Listeners are removed only in OnDestroy, so they survive deactivation and
				// ENTER_MAX can reactivate the object.
				gameObject.SetActive(true);
			}
		}


		private void OnDestroy()
		{
			GameEvents.RemoveListener(PerfectEvent.ENTER_MAX, EnterPerfect);
			GameEvents.RemoveListener(PerfectEvent.EXIT_MAX, ExitPerfect);
		}
	}

}
