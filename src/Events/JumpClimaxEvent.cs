/*
 * Carries the peak height of a jump under a static readonly type key.
 */
namespace Events
{
	public class JumpClimaxEvent : Event
	{
		public static readonly string TYPE = "JumpClimaxEvent";

		public JumpClimaxEvent(float maxHeight) : base(TYPE)
		{
			MaxHeight = maxHeight;
		}

		public float MaxHeight { get; private set; }
	}
}
