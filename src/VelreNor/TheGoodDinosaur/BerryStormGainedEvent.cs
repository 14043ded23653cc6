/*
 * Event subtype that hands its powerup and event state unchanged to ActivePowerupGainedEvent.
 */
namespace VelreNor.TheGoodDinosaur
{
	public class BerryStormGainedEvent : ActivePowerupGainedEvent
	{
		public BerryStormGainedEvent(Powerup _powerup, EventState _eventState)
			: base(_powerup, _eventState)
		{
			
		}
	}
}
