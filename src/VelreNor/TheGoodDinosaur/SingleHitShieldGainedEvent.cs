/*
 * Its constructor passes powerup and event state unchanged to ActivePowerupGainedEvent, adding no
 * behaviour.
 */
namespace VelreNor.TheGoodDinosaur
{
	public class SingleHitShieldGainedEvent : ActivePowerupGainedEvent
	{
		public SingleHitShieldGainedEvent(Powerup _powerup, EventState _eventState)
			: base(_powerup, _eventState)
		{

		}
	}

}
