/*
 * Forwards its powerup and event state to ActivePowerupGainedEvent and defines nothing else.
 */
namespace VelreNor.TheGoodDinosaur
{
	public class TimedShieldGainedEvent : ActivePowerupGainedEvent
	{
		public TimedShieldGainedEvent(Powerup _powerup, EventState _eventState)
			: base(_powerup, _eventState)
		{

		}
	}
}
