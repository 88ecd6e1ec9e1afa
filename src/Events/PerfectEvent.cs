/*
 * Type keys for perfect landings and for entering or leaving the max perfect state, which
 * PerfectBloom, PerfectEnabled and PerfectDisabled follow.
 */
namespace Events
{
	public class PerfectEvent : Event
	{
		public static string NON_PERFECT_LANDING = "PerfectEvent.NON_PERFECT_LANDING";
		public const string PERFECT_LANDING = "PerfectEvent.PERFECT_LANDING";
		public const string ENTER_MAX = "PerfectEvent.ENTER_MAX";
		public const string EXIT_MAX = "PerfectEvent.EXIT_MAX";

		public PerfectEvent(string type) : base(type)
		{
		}
	}
}
