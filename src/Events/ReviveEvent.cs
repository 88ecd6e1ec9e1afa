/*
 * Carries the revive animation duration; GameManager dispatches it with 0.5.
 */
namespace Events
{
	public class ReviveEvent : Event
	{
		public static readonly string TYPE = "ReviveEvent";

		public ReviveEvent(float reviveAnimationDuration) : base(TYPE)
		{
			ReviveAnimationDuration = reviveAnimationDuration;
		}

		public float ReviveAnimationDuration { get; private set; }
	}
}
