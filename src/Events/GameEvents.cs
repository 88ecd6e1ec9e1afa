using System;
using System.Collections.Generic;

namespace Events
{
	/// <summary>
	/// Global string-keyed event bus; listeners stay registered until removed, so components must
	/// unregister in OnDestroy.
	/// </summary>
	public static class GameEvents
	{

		#region Events Handling

		// Map types to listeners
		private static readonly Dictionary<string, List<Action<Event>>> _typeToListeners = new Dictionary<string, List<Action<Event>>>();


		public static void AddListener(string type, Action<Event> listener) { GetListeners(type).Add(listener); }

		/// <summary>
		/// Removing an absent listener is a no-op, but it still creates an empty list for the type.
		/// </summary>
		public static void RemoveListener(string type, Action<Event> listener) { GetListeners(type).Remove(listener); }

		public static void DispatchEvent(Event e)
		{
			// Copying the list lets listeners add or remove listeners while the event is being
			// dispatched.
			var listeners = new List<Action<Event>>(GetListeners(e.Type));
			for (var i = 0; i < listeners.Count; i++)
			{
				listeners[i](e);
			}
		}

		private static List<Action<Event>> GetListeners(string type)
		{
			// If the type hasn't been registered,
			// add an empty list to the map and return it
			if (_typeToListeners.ContainsKey(type))
			{
				return _typeToListeners[type];
			}
			var listeners = new List<Action<Event>>();
			_typeToListeners.Add(type, listeners);
			return listeners;
		}

		#endregion
	}
}
