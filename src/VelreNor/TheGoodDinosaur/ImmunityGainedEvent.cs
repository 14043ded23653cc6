/*
 * Adds no state of its own; the constructor forwards both arguments to ActivePowerupGainedEvent.
 */
namespace VelreNor.TheGoodDinosaur
{
	public class ImmunityGainedEvent : ActivePowerupGainedEvent
	{
		public ImmunityGainedEvent(Powerup _powerup, EventState _eventState)
			: base(_powerup, _eventState)
		{

		}
	}

}
