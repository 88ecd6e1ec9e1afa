/*
 * Hides its object, or only the renderers on this GameObject, while the max perfect state is on,
 * and shows it otherwise. Awake syncs it with PerfectManager.
 */
using Events;
using UnityEngine;
using Event = Events.Event;

namespace Gameplay.Perfect
{
	public class PerfectDisabled : MonoBehaviour
	{
		[SerializeField]
		private bool _actOnRenderers;


		private void Awake()
		{
			GameEvents.AddListener(PerfectEvent.ENTER_MAX, EnterPerfect);
			GameEvents.AddListener(PerfectEvent.EXIT_MAX, ExitPerfect);

			// Awake applies the current state at once, passing null because neither handler reads
			// the event.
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
					renderer.enabled = true;
				}
			}
			else
			{
				// Listeners stay registered while the object is inactive, so EXIT_MAX can turn it
				// back on.
				gameObject.SetActive(true);
			}
		}

		private void EnterPerfect(Event e)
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


		private void OnDestroy()
		{
			GameEvents.RemoveListener(PerfectEvent.ENTER_MAX, EnterPerfect);
			GameEvents.RemoveListener(PerfectEvent.EXIT_MAX, ExitPerfect);
		}
	}
}
