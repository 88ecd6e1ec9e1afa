/*
 * Carries the strength of a hit under one fixed type key.
 */
namespace Events
{
	public class TakeDamageEvent : Event
	{
		public const string TYPE = "TakeDamageEvent";

		public TakeDamageEvent(float strength) : base(TYPE)
		{
			Strength = strength;
		}

		public float Strength { get; private set; }
	}
}
