/*
 * Separate event type whose constructor passes powerup and event state straight to the base.
 */
namespace VelreNor.TheGoodDinosaur
{
	public class LeechGainedEvent : ActivePowerupGainedEvent
	{
		public LeechGainedEvent(Powerup _powerup, EventState _eventState)
			: base(_powerup, _eventState)
		{

		}
	}
}
